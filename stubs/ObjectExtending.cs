// Stand-in for ABP's Volo.Abp.ObjectExtending package, which NuGet does not serve here:
// only the members this module calls.
using System.Collections.Generic;
using Volo.Abp.Data;

namespace Volo.Abp.Data
{
    public class ExtraPropertyDictionary : Dictionary<string, object>
    {
    }

    public interface IHasExtraProperties
    {
        ExtraPropertyDictionary ExtraProperties { get; }
    }
}

namespace Volo.Abp.ObjectExtending
{
    public class ExtensibleObject : IHasExtraProperties
    {
        public ExtraPropertyDictionary ExtraProperties { get; protected set; } = new();
    }
}
