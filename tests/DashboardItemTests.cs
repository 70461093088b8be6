/*
 * Runs the item service end to end in a test application: three items are created from one reused
 * input, then filtered, sorted, paged, read back, updated and deleted. The read through a fresh
 * scope still finds the item, because the store is a singleton shared across scopes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Xunit;
using Zalvotia.Ics.Dashboard.Infos;
using Zalvotia.Ics.Dashboard.Infos.Dtos;

namespace Zalvotia.Ics.Dashboard.Tests;

public class DashboardItemTests
{
    [Fact]
    public async Task Creates_lists_updates_and_deletes_items()
    {
        using var app = AbpApplicationFactory.Create<DashboardTestModule>();
        app.Initialize();
        IDashboardItemAppService Service() =>
            app.ServiceProvider.CreateScope().ServiceProvider.GetRequiredService<IDashboardItemAppService>();
        var service = Service();
        var input = new CreateDashboardItemDto { Name = "HomeDashboardWidgetComponent", Position = "left", OrderNum = 2 };
        input.ExtraProperties["City"] = "Oslo";
        var home = await service.CreateAsync(input);
        (input.Position, input.OrderNum) = ("right", 1);
        await service.CreateAsync(input);
        input.OrderNum = 3;
        await service.CreateAsync(input);
        async Task<string> List(DashboardItemGetListInput query)
        {
            var result = await service.GetListAsync(query);
            return result.TotalCount + ":" + string.Join(",", result.Items.Select(i => i.OrderNum));
        }

        // Filter "right" matches the second and third items; with no Sorting they come in OrderNum
        // order, 1 then 3, and TotalCount is 2.
        Assert.Equal("2:1,3", await List(new() { Filter = "right" }));
        Assert.Equal("3:3,2,1", await List(new() { Sorting = "OrderNum desc" }));
        // Default order is 1,2,3, so skipping one and taking one leaves 2, while TotalCount still
        // counts all three.
        Assert.Equal("3:2", await List(new() { SkipCount = 1, MaxResultCount = 1 }));
        var got = await Service().GetAsync(home.Id);
        // "Dashboard home" comes from the widget lookup by Name, not from anything stored on the
        // item.
        Assert.Equal(("Dashboard home", "Oslo"), (got.DisplayName, got.ExtraProperties["City"]));

        var update = new UpdateDashboardItemDto { Name = home.Name, Position = "top", OrderNum = 9 };
        Assert.Equal("top", (await service.UpdateAsync(home.Id, update)).Position);
        await Assert.ThrowsAsync<KeyNotFoundException>(() => service.UpdateAsync(Guid.NewGuid(), update));
        // The update moved home's OrderNum from 2 to 9, so ascending order is now 1, 3, 9.
        Assert.Equal(new uint[] { 1, 3, 9 }, (await service.GetAllListAsync()).Items.Select(i => i.OrderNum));
        await service.DeleteAsync(home.Id);
        await Assert.ThrowsAsync<KeyNotFoundException>(() => service.GetAsync(home.Id));
    }
}
