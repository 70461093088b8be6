// Stand-in for ABP's Volo.Abp.Features package, which NuGet does not serve here: a feature is
// enabled when the application's configuration key Features:<name> is true.
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.Features;

public class AbpFeaturesModule : AbpModule
{
}

public interface IFeatureChecker
{
    Task<bool> IsEnabledAsync(string name);
}

public class FeatureChecker(IConfiguration configuration) : IFeatureChecker, ITransientDependency
{
    public Task<bool> IsEnabledAsync(string name)
    {
        return Task.FromResult(configuration.GetValue<bool>("Features:" + name));
    }
}
