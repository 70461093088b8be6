/*
 * Filters the injected widget components down to those whose CheckFeatureAsync passes, running
 * those checks one after another on every call, and finds a single widget by the Name of its
 * ComponentType. A widget whose feature is off is therefore never found. An unknown name gives
 * null rather than an error, and if two type names are equal, the first one enumerated wins.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zalvotia.Ics.Dashboard.WidgetComponents;

/// <summary>
/// Serves the widgets registered in the container; a widget's name is its ComponentType's Name.
/// </summary>
public class DashboardWidgetComponentAppService(IEnumerable<IDashboardWidgetComponent> components)
    : IDashboardWidgetComponentAppService
{
    public async Task<List<IDashboardWidgetComponent>> GetAllListAsync()
    {
        var available = new List<IDashboardWidgetComponent>();
        foreach (var component in components)
        {
            if (await component.CheckFeatureAsync())
            {
                available.Add(component);
            }
        }
        return available;
    }

    public async Task<IDashboardWidgetComponent> GetAsync(string name)
    {
        return (await GetAllListAsync()).FirstOrDefault(c => c.ComponentType?.Name == name);
    }

    public async Task<string> GetDisplayNameAsync(string name)
    {
        return (await GetAsync(name))?.DisplayName;
    }
}
