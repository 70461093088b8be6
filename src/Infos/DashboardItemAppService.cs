/*
 * Dashboard items live in a singleton concurrent dictionary keyed by a fresh Guid, so items
 * outlive the transient service and the scope that created them. Each item returned first goes
 * through WithDisplayNameAsync, which asks the widget service for the display name of the widget
 * the item's Name refers to. DisplayName is therefore recomputed on every read and is never taken
 * from stored input.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Zalvotia.Ics.Dashboard.Infos.Dtos;
using Zalvotia.Ics.Dashboard.WidgetComponents;

namespace Zalvotia.Ics.Dashboard.Infos;

/// <summary>
/// The dashboard items, kept in memory for the life of the application.
/// </summary>
public class DashboardItemStore : ConcurrentDictionary<Guid, DashboardItemDto>, ISingletonDependency
{
}

public class DashboardItemAppService(DashboardItemStore items, IDashboardWidgetComponentAppService widgetComponentAppService)
    : IDashboardItemAppService, ITransientDependency
{
    public Task<DashboardItemDto> CreateAsync(CreateDashboardItemDto input)
    {
        var item = new DashboardItemDto
        {
            Id = Guid.NewGuid(), Name = input.Name, Position = input.Position, OrderNum = input.OrderNum,
            ExtraProperties = input.ExtraProperties
        };
        // The stored DTO is the same object handed back to the caller, so later changes to it,
        // including the DisplayName set below, show in the store.
        items[item.Id] = item;
        return WithDisplayNameAsync(item);
    }

    public Task<DashboardItemDto> GetAsync(Guid id)
    {
        // The dictionary indexer throws KeyNotFoundException for an unknown id, which the tests
        // rely on.
        return WithDisplayNameAsync(items[id]);
    }

    public async Task<PagedResultDto<DashboardItemDto>> GetListAsync(DashboardItemGetListInput input)
    {
        // Filter is a case-sensitive substring match on Name or Position, and a null or empty
        // Filter keeps every item; TotalCount counts the matches before paging.
        var found = items.Values.Where(i => string.IsNullOrEmpty(input.Filter)
            || i.Name?.Contains(input.Filter) == true || i.Position?.Contains(input.Filter) == true).ToList();
        // Sorting is a Dynamic LINQ expression such as "OrderNum desc"; when none is given, items
        // sort by OrderNum ascending.
        var page = found.AsQueryable()
            .OrderBy(string.IsNullOrEmpty(input.Sorting) ? nameof(DashboardItemDto.OrderNum) : input.Sorting)
            .Skip(input.SkipCount).Take(input.MaxResultCount);
        return new PagedResultDto<DashboardItemDto>
        {
            TotalCount = found.Count, Items = await Task.WhenAll(page.AsEnumerable().Select(WithDisplayNameAsync))
        };
    }

    public async Task<ListResultDto<DashboardItemDto>> GetAllListAsync()
    {
        var all = items.Values.OrderBy(i => i.OrderNum).Select(WithDisplayNameAsync);
        return new ListResultDto<DashboardItemDto> { Items = await Task.WhenAll(all) };
    }

    public Task<DashboardItemDto> UpdateAsync(Guid id, UpdateDashboardItemDto input)
    {
        // The fields are overwritten in place on the stored object, and an unknown id throws
        // before anything changes.
        var item = items[id];
        (item.Name, item.Position, item.OrderNum, item.ExtraProperties) =
            (input.Name, input.Position, input.OrderNum, input.ExtraProperties);
        return WithDisplayNameAsync(item);
    }

    public Task DeleteAsync(Guid id)
    {
        // Removing an unknown id does nothing and raises no error.
        items.TryRemove(id, out _);
        return Task.CompletedTask;
    }

    /// <summary>
    /// An item's Name names the widget it shows.
    /// </summary>
    private async Task<DashboardItemDto> WithDisplayNameAsync(DashboardItemDto item)
    {
        item.DisplayName = await widgetComponentAppService.GetDisplayNameAsync(item.Name);
        return item;
    }
}
