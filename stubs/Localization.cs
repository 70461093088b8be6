// Stand-in for ABP's Volo.Abp.Localization package, which NuGet does not serve here:
// a name in a resource, localized through the application's IStringLocalizerFactory.
using System;
using Microsoft.Extensions.Localization;

namespace Volo.Abp.Localization;

public class LocalizableString(Type resourceType, string name)
{
    public static LocalizableString Create<TResource>(string name)
    {
        return new LocalizableString(typeof(TResource), name);
    }

    public LocalizedString Localize(IStringLocalizerFactory factory)
    {
        return factory.Create(resourceType)[name];
    }
}
