// Stand-in for ABP's Volo.Abp.MultiTenancy package, which NuGet does not serve here.
namespace Volo.Abp.MultiTenancy;

public enum MultiTenancySides
{
    Tenant = 1,
    Host = 2,
    Both = Tenant | Host
}
