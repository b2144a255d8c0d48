using System.Collections.Generic;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation
{
    /// <summary>
    /// Role definition in <see cref="PermissionCategory"/>
    /// </summary>
    public class RoleDefinition
    {
        /// <summary>
        /// Per-class logger used for tracer scopes and debug output.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof (RoleDefinition));

        /// <summary>
        /// List of <see cref="GrantedPermission"/> in a <see cref="PermissionCategory"/>
        /// </summary>
        private readonly IList<GrantedPermission> _grantedPermissions = new List<GrantedPermission>();

        /// <summary>
        /// List of <see cref="DeniedPermission"/> in a <see cref="PermissionCategory"/>
        /// </summary>
        private readonly IList<DeniedPermission> _deniedPermissions = new List<DeniedPermission>();

        /// <summary>
        /// Stored exactly as given; the builder passes it already lowercased and trimmed.
        /// </summary>
        private readonly string _name;

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers can add permissions without the null check
        /// in AddGrantedPermission.
        /// </summary>
        public IList<GrantedPermission> GrantedPermissions
        {
            get { return _grantedPermissions; }
        }

        public IList<DeniedPermission> DeniedPermissions
        {
            get { return _deniedPermissions; }
        }

        /// <summary>
        /// Constructs a <see cref="RoleDefinition"/>
        /// </summary>
        /// <param name="name">name of the role.</param>
        public RoleDefinition(string name)
        {
            using(LogManager.GetTracer(Logger))
            {
                Assert.AssertNotNull(name, "name");
                Logger.Debug("Name: " + name);
                _name = name;
            }
        }

        /// <summary>
        /// Adds a new granted permission to this <see cref="RoleDefinition"/>
        /// </summary>
        /// <param name="permission">new granted permission.</param>
        public void AddGrantedPermission(GrantedPermission permission)
        {
            using(LogManager.GetTracer(Logger))
            {
                Assert.AssertNotNull(permission, "permission");
                _grantedPermissions.Add(permission);
            }
        }

        /// <summary>
        /// Adds a new denied permission to this <see cref="RoleDefinition"/>
        /// </summary>
        /// <param name="permission">new denied permission.</param>
        public void AddDeniedPermission(DeniedPermission permission)
        {
            using(LogManager.GetTracer(Logger))
            {
                Assert.AssertNotNull(permission, "permission");
                _deniedPermissions.Add(permission);
            }
        }

        /// <summary>
        /// Inspects whether this <see cref="RoleDefinition"/> has the specified access privileges to 
        /// the specified resource.
        /// </summary>
        /// <param name="requestedResource">requested resource.</param>
        /// <param name="requestedAccess">requested access privileges.</param>
        /// <returns>true if this role has access.</returns>
        public bool HasAccess(ResourceIdentifier requestedResource, AccessIdentifier requestedAccess)
        {
            using(LogManager.GetTracer(Logger))
            {
                Assert.AssertNotNull(requestedResource, "requestedResource");
                Assert.AssertNotNull(requestedAccess, "requestedAccess");

                // Access requires at least one matching grant. With no grants, or none that match,
                // the answer is always false, whatever is denied.
                var granted = false;
                foreach(var permission in _grantedPermissions)
                {
                    if(permission.IsAllowed(requestedResource, requestedAccess))
                    {
                        granted = true;
                        break;
                    }
                }
                if(!granted)
                {
                    return false;
                }

                var hasAccess = true;
                // A matching deny overrides any grant. Permission order inside each list does not
                // change the result.
                foreach(var permission in _deniedPermissions)
                {
                    if(permission.IsDenied(requestedResource, requestedAccess))
                    {
                        hasAccess = false;
                        break;
                    }
                }
                if(!hasAccess)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns a <see cref="RoleDefinition"/> in string.
        /// </summary>
        /// <returns>the <see cref="RoleDefinition"/> in string.</returns>
        public override string ToString()
        {
            using(LogManager.GetTracer(Logger))
            {
                // Output lists the role name, then its granted and denied permissions, one per
                // line.
                var result = "RoleDefinition";

                result += "\r\nName = " + Name;

                result += "\r\nGranted";
                foreach(var permission in _grantedPermissions)
                {
                    result += "\r\n" + permission;
                }

                result += "\r\nDenied";
                foreach(var permission in _deniedPermissions)
                {
                    result += "\r\n" + permission;
                }
                return result;
            }
        }
    }
}
