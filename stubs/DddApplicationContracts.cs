// Stand-in for ABP's Volo.Abp.Ddd.Application.Contracts package, which NuGet does not serve here:
// only the members this module calls.
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Modularity;

namespace Volo.Abp.Application
{
    public class AbpDddApplicationContractsModule : AbpModule
    {
    }
}

namespace Volo.Abp.Application.Dtos
{
    public class FullAuditedEntityDto<TKey>
    {
        public TKey Id { get; set; }
    }

    public class PagedAndSortedResultRequestDto
    {
        public int SkipCount { get; set; }

        public int MaxResultCount { get; set; } = 10;

        public string Sorting { get; set; }
    }

    public class ListResultDto<T>
    {
        /// <summary>
        /// Items left unset stays null in this stub; ABP's ListResultDto returns an empty list
        /// instead.
        /// </summary>
        public IReadOnlyList<T> Items { get; set; }
    }

    public class PagedResultDto<T> : ListResultDto<T>
    {
        public long TotalCount { get; set; }
    }
}

namespace Volo.Abp.Application.Services
{
    public interface ICrudAppService<TGetOutputDto, TKey, TGetListInput, TCreateInput, TUpdateInput>
    {
        Task<TGetOutputDto> GetAsync(TKey id);

        Task<PagedResultDto<TGetOutputDto>> GetListAsync(TGetListInput input);

        Task<TGetOutputDto> CreateAsync(TCreateInput input);

        Task<TGetOutputDto> UpdateAsync(TKey id, TUpdateInput input);

        Task DeleteAsync(TKey id);
    }
}
