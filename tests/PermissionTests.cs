/*
 * Builds the application from the contracts module and checks the permission tree its provider
 * defines. There must be one Dashboard group with two children carrying localized names and the
 * Both tenancy side, and three children under the item permission. The names in the tree must also
 * match DashboardPermissions.GetAll exactly.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp;
using Volo.Abp.Authorization.Permissions;
using Xunit;
using Zalvotia.Ics.Dashboard.Permissions;

namespace Zalvotia.Ics.Dashboard.Tests;

public class PermissionTests
{
    [Fact]
    public void Defines_the_dashboard_permission_tree_with_localized_names()
    {
        using var app = AbpApplicationFactory.Create<DashboardApplicationContractsModule>();
        app.Initialize();
        var factory = app.ServiceProvider.GetRequiredService<IStringLocalizerFactory>();
        var context = new PermissionDefinitionContext();
        app.ServiceProvider.GetRequiredService<IPermissionDefinitionProvider>().Define(context);

        // Show renders a permission as name, localized name and side, with its children
        // recursively in brackets, so one string pins down a whole subtree.
        string Show(PermissionDefinition p) =>
            $"{p.Name}={p.DisplayName.Localize(factory)} {p.MultiTenancySide}[{string.Join(",", p.Children.Select(Show))}]";
        var group = Assert.Single(context.Groups);
        Assert.Equal("Dashboard=Dashboard", $"{group.Name}={group.DisplayName.Localize(factory)}");
        Assert.Equal(new[]
        {
            "Dashboard.Home=Dashboard home Both[]",
            "Dashboard.DashboardItem=Dashboard items Both[Dashboard.DashboardItem.Create=Create Both[]," +
            "Dashboard.DashboardItem.Update=Update Both[],Dashboard.DashboardItem.Delete=Delete Both[]]"
        }, group.Children.Select(Show));
        // Names flattens the tree depth first, each parent before its children, and includes the
        // group's own name. Both sides are sorted, so only the names and how often each occurs
        // matter.
        IEnumerable<string> Names(PermissionDefinition p) => p.Children.SelectMany(Names).Prepend(p.Name);
        Assert.Equal(Names(group).Order(), DashboardPermissions.GetAll().Order());
    }
}
