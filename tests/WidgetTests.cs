/*
 * Checks that the widget service hides the Clock widget while its feature is off and serves it
 * once the feature is on, and that lookups by type name return null for anything not served. The
 * switch is the configuration key Features:Clock, which FeatureChecker reads for a feature named
 * Clock. Changing the configuration between calls takes effect without recreating the services.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;
using Xunit;
using Zalvotia.Ics.Dashboard.Localization;
using Zalvotia.Ics.Dashboard.WidgetComponents;

namespace Zalvotia.Ics.Dashboard.Tests;

public class WidgetTests
{
    [Fact]
    public async Task Serves_the_widgets_available_by_feature_and_name()
    {
        using var app = AbpApplicationFactory.Create<DashboardTestModule>();
        app.Initialize();
        var configuration = app.ServiceProvider.GetRequiredService<IConfiguration>();
        var widgets = app.ServiceProvider.CreateScope().ServiceProvider.GetRequiredService<IDashboardWidgetComponentAppService>();
        // Names sorts the type names so the assertions do not depend on the order in which the
        // container yields widgets.
        async Task<string[]> Names() => (await widgets.GetAllListAsync()).Select(w => w.ComponentType.Name).Order().ToArray();

        // With Clock off, only Home, which sets no FeatureName, is served, and a lookup of the
        // hidden Clock widget gives null.
        configuration["Features:Clock"] = "false";
        Assert.Equal(new[] { "HomeDashboardWidgetComponent" }, await Names());
        Assert.Null(await widgets.GetAsync("ClockDashboardWidgetComponent"));

        configuration["Features:Clock"] = "true";
        Assert.Equal(new[] { "ClockDashboardWidgetComponent", "HomeDashboardWidgetComponent" }, await Names());
        Assert.IsType<ClockDashboardWidgetComponent>(await widgets.GetAsync("ClockDashboardWidgetComponent"));
        // Home's display name comes from the key Permission:DashboardHome in DashboardResource.
        Assert.Equal("Dashboard home", await widgets.GetDisplayNameAsync("HomeDashboardWidgetComponent"));
        // An unknown name gives null from both lookups rather than throwing.
        Assert.Null(await widgets.GetAsync("Unknown"));
        Assert.Null(await widgets.GetDisplayNameAsync("Unknown"));
    }
}

/// <summary>
/// Both the item tests and the widget tests start their application from this module.
/// </summary>
[DependsOn(typeof(DashboardApplicationContractsModule))]
public class DashboardTestModule : AbpModule
{
}

/// <summary>
/// Clock's DisplayName is a literal, and its FeatureName ties it to the Clock feature, which the
/// test above switches on and off.
/// </summary>
public class ClockDashboardWidgetComponent : AbstractDashboardWidgetComponent<DashboardResource>
{
    public ClockDashboardWidgetComponent(IServiceProvider serviceProvider) : base(serviceProvider)
    {
        DisplayName = "Clock";
        ComponentType = GetType();
        FeatureName = "Clock";
    }
}

public class HomeDashboardWidgetComponent : AbstractDashboardWidgetComponent<DashboardResource>
{
    public HomeDashboardWidgetComponent(IServiceProvider serviceProvider) : base(serviceProvider)
    {
        DisplayName = L["Permission:DashboardHome"];
        ComponentType = GetType();
    }
}
