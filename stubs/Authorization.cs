// Stand-in for ABP's Volo.Abp.Authorization package, which NuGet does not serve here: permission
// definitions kept as a readable tree: groups, their permissions (Children) and theirs.
using System.Collections.Generic;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Authorization
{
    public class AbpAuthorizationModule : AbpModule
    {
    }
}

namespace Volo.Abp.Authorization.Permissions
{
    public interface IPermissionDefinitionProvider
    {
        void Define(IPermissionDefinitionContext context);
    }

    public abstract class PermissionDefinitionProvider : IPermissionDefinitionProvider, ITransientDependency
    {
        public abstract void Define(IPermissionDefinitionContext context);
    }

    public interface IPermissionDefinitionContext
    {
        PermissionGroupDefinition AddGroup(string name, LocalizableString displayName);
    }

    public class PermissionDefinitionContext : IPermissionDefinitionContext
    {
        public List<PermissionGroupDefinition> Groups { get; } = new();

        /// <summary>
        /// A repeated group name adds a second group in this stub; ABP's context throws on a
        /// duplicate group name.
        /// </summary>
        public PermissionGroupDefinition AddGroup(string name, LocalizableString displayName)
        {
            var group = new PermissionGroupDefinition { Name = name, DisplayName = displayName };
            Groups.Add(group);
            return group;
        }
    }

    /// <summary>
    /// In this stub a group is itself a PermissionDefinition holding its permissions in Children;
    /// in ABP a group is a separate class.
    /// </summary>
    public class PermissionGroupDefinition : PermissionDefinition
    {
        public PermissionDefinition AddPermission(string name, LocalizableString displayName, MultiTenancySides side)
        {
            return AddChild(name, displayName, side);
        }
    }

    public class PermissionDefinition
    {
        public string Name { get; init; }

        public LocalizableString DisplayName { get; init; }

        public MultiTenancySides MultiTenancySide { get; init; }

        public List<PermissionDefinition> Children { get; } = new();

        public PermissionDefinition AddChild(string name, LocalizableString displayName, MultiTenancySides side)
        {
            var child = new PermissionDefinition { Name = name, DisplayName = displayName, MultiTenancySide = side };
            Children.Add(child);
            return child;
        }
    }
}
