namespace com.mivenia.framework.authorization.@interface
{
    /// <summary>
    /// Provides callback methods for <see cref="IPermissionProvider"/>.
    /// </summary>
    public interface IPermissionBuilder
    {
        /// <summary>
        /// Builds a new <see cref="PermissionCategory"/>.
        /// </summary>
        /// <param name="category">category name.</param>
        /// <param name="accessModes">valid access modes.</param>
        void BuildPermissionCategory(string category, string[] accessModes);

        /// <summary>
        /// Builds a new <see cref="RoleDefinition"/> in a <see cref="PermissionCategory"/>.
        /// </summary>
        /// <param name="category">category name.</param>
        /// <param name="role">role name.</param>
        void BuildRoleDefinition(string category, string role);

        /// <summary>
        /// Builds a new <see cref="GrantedPermission"/> in a <see cref="PermissionCategory"/>.
        /// </summary>
        /// <param name="category">category name.</param>
        /// <param name="role">role name.</param>
        /// <param name="resourceItems">items of a resource.</param>
        /// <param name="accessModes">access modes.</param>
        void BuildGrantedPermission(string category, string role, string[] resourceItems, string[] accessModes);

        /// <summary>
        /// Builds a new <see cref="DeniedPermission"/> in a <see cref="PermissionCategory"/>.
        /// </summary>
        /// <param name="category">category name.</param>
        /// <param name="role">role name.</param>
        /// <param name="resourceItems">items of a resource.</param>
        /// <param name="accessModes">access modes.</param>
        void BuildDeniedPermission(string category, string role, string[] resourceItems, string[] accessModes);
    }
}
