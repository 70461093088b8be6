using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Data;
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

/// <summary>
/// An item's Name names the widget it shows, whose display name it carries.
/// </summary>
public class DashboardItemAppService : IDashboardItemAppService, ITransientDependency
{
    private readonly DashboardItemStore _items;
    private readonly IDashboardWidgetComponentAppService _widgetComponentAppService;

    public DashboardItemAppService(DashboardItemStore items, IDashboardWidgetComponentAppService widgetComponentAppService)
    {
        _items = items;
        _widgetComponentAppService = widgetComponentAppService;
    }

    public async Task<DashboardItemDto> CreateAsync(CreateDashboardItemDto input)
    {
        var item = new DashboardItemDto { Id = Guid.NewGuid() };
        await SetAsync(item, input.Name, input.Position, input.OrderNum, input.ExtraProperties);
        _items[item.Id] = item;
        return item;
    }

    public Task<DashboardItemDto> GetAsync(Guid id)
    {
        return WithDisplayNameAsync(_items[id]);
    }

    public async Task<PagedResultDto<DashboardItemDto>> GetListAsync(DashboardItemGetListInput input)
    {
        var items = _items.Values.Where(i => string.IsNullOrEmpty(input.Filter)
            || i.Name?.Contains(input.Filter) == true || i.Position?.Contains(input.Filter) == true).ToList();
        var page = items.AsQueryable()
            .OrderBy(string.IsNullOrEmpty(input.Sorting) ? nameof(DashboardItemDto.OrderNum) : input.Sorting)
            .Skip(input.SkipCount).Take(input.MaxResultCount);
        return new PagedResultDto<DashboardItemDto> { TotalCount = items.Count, Items = await Task.WhenAll(page.AsEnumerable().Select(WithDisplayNameAsync)) };
    }

    public async Task<ListResultDto<DashboardItemDto>> GetAllListAsync()
    {
        return new ListResultDto<DashboardItemDto> { Items = await Task.WhenAll(_items.Values.OrderBy(i => i.OrderNum).Select(WithDisplayNameAsync)) };
    }

    public Task<DashboardItemDto> UpdateAsync(Guid id, UpdateDashboardItemDto input)
    {
        return SetAsync(_items[id], input.Name, input.Position, input.OrderNum, input.ExtraProperties);
    }

    public Task DeleteAsync(Guid id)
    {
        _items.TryRemove(id, out _);
        return Task.CompletedTask;
    }

    private Task<DashboardItemDto> SetAsync(
        DashboardItemDto item, string name, string position, uint orderNum, ExtraPropertyDictionary extraProperties)
    {
        item.Name = name;
        item.Position = position;
        item.OrderNum = orderNum;
        item.ExtraProperties = extraProperties;
        return WithDisplayNameAsync(item);
    }

    private async Task<DashboardItemDto> WithDisplayNameAsync(DashboardItemDto item)
    {
        item.DisplayName = await _widgetComponentAppService.GetDisplayNameAsync(item.Name);
        return item;
    }
}
