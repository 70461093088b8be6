namespace Zalvotia.Ics.Dashboard.Localization;

/// <summary>
/// The module's texts, in DashboardResource.resx beside this class.
/// </summary>
public class DashboardResource
{
}
