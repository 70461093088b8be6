using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Dashboard;

/// <summary>
/// Shared domain module: holds the localization resource.
/// </summary>
public class DashboardDomainSharedModule : AbpModule
{
}
