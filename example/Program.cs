// The host's part: an ABP application with the Dashboard module and one widget, printing what it serves.
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Dashboard;
using Zalvotia.Ics.Dashboard.Infos;
using Zalvotia.Ics.Dashboard.Infos.Dtos;
using Zalvotia.Ics.Dashboard.Localization;
using Zalvotia.Ics.Dashboard.WidgetComponents;

using var app = AbpApplicationFactory.Create<ExampleModule>();
app.Initialize();
// Services come from one child scope, but the item store is a singleton, so what is created here
// is shared application-wide.
var services = app.ServiceProvider.CreateScope().ServiceProvider;
var factory = services.GetRequiredService<IStringLocalizerFactory>();
// The context starts empty; Define fills its Groups, and each group is then printed as the root of
// its own tree.
var context = new PermissionDefinitionContext();
services.GetRequiredService<IPermissionDefinitionProvider>().Define(context);
// Prints one permission, then each child two spaces further in, so nesting depth shows as
// indentation; names are localized through the factory resolved above.
void Print(PermissionDefinition permission, string indent)
{
    Console.WriteLine($"{indent}{permission.Name}: {permission.DisplayName.Localize(factory)}");
    permission.Children.ForEach(child => Print(child, indent + "  "));
}
context.Groups.ForEach(group => Print(group, ""));

foreach (var widget in await services.GetRequiredService<IDashboardWidgetComponentAppService>().GetAllListAsync())
{
    Console.WriteLine($"Widget {widget.ComponentType.Name}: {widget.DisplayName}");
}
var items = services.GetRequiredService<IDashboardItemAppService>();
foreach (var position in new[] { "left", "right" })
{
    // Both items name the same widget and differ only in Position; OrderNum keeps its default, so
    // the listing below orders two equal keys.
    await items.CreateAsync(new CreateDashboardItemDto { Name = nameof(HomeDashboardWidgetComponent), Position = position });
}
foreach (var item in (await items.GetAllListAsync()).Items)
{
    Console.WriteLine($"Item {item.Position}: {item.DisplayName}");
}

[DependsOn(typeof(DashboardApplicationContractsModule))]
public class ExampleModule : AbpModule
{
}

/// <summary>
/// The display name is looked up in DashboardResource under Permission:DashboardHome, and setting
/// ComponentType to its own type makes the class name the name items refer to.
/// </summary>
public class HomeDashboardWidgetComponent : AbstractDashboardWidgetComponent<DashboardResource>
{
    public HomeDashboardWidgetComponent(IServiceProvider serviceProvider) : base(serviceProvider)
    {
        DisplayName = L["Permission:DashboardHome"];
        ComponentType = GetType();
    }
}
