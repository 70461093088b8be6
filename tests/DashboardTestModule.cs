using System;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Dashboard.Localization;
using Zalvotia.Ics.Dashboard.WidgetComponents;

namespace Zalvotia.Ics.Dashboard.Tests;

[DependsOn(typeof(DashboardApplicationContractsModule))]
public class DashboardTestModule : AbpModule
{
}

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
