namespace com.mivenia.framework.authorization.@interface
{
    /// <summary>
    /// Checks role access against the permission categories for one user and role.
    /// </summary>
    public interface IAuthorizationService
    {
        /// <summary>
        /// Determines if the current Security Role has access to the resource with a given access privilege.
        /// </summary>
        /// <param name="userId">user id of current user.</param>
        /// <param name="roleName">role for current security role.</param>
        /// <param name="permissionCategory">category or function.</param>
        /// <param name="resource">mivenia resource name.</param>
        /// <param name="accessModes">mivenia access privilege.</param>
        /// <returns>whether security role can perform.</returns>
        bool RoleHasAccess(string userId, string roleName, string permissionCategory, string resource, params string[] accessModes);

        /// <summary>
        /// Reports whether the loaded permissions are treated as expired.
        /// </summary>
        bool PermissionHasTimedOut { get; }

        /// <summary>
        /// Reports whether the loaded roles are treated as expired.
        /// </summary>
        bool RoleHasTimedOut { get; }        
    }
}
