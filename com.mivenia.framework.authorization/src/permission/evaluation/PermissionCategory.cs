using System.Collections.Generic;
using System.Text;
using com.mivenia.framework.authorization.exception;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation
{
	/// <summary>
	/// Class representing a permission category.
	/// Categories allow the separation of permission definitions for different protected resources.
	/// They also determine which access modes are allowed for the resources they apply to.
	/// E.g.: domain UC804 may contain 5 directory resources, but their access is only defined
	/// within category "contentmanagement".
	/// </summary>
	public class PermissionCategory
	{
		/// <summary>Logger of this class</summary>
		private static readonly ILog Logger = LogManager.GetLogger(typeof(PermissionCategory));
		
		#region Fields

		private readonly string _name;
		/// <summary>
		/// Null until it is set from outside the class; IsValidAccessMode dereferences it and so
		/// requires it to be set first.
		/// </summary>
		private AccessIdentifier _validAccessModes;
		/// <summary>
		/// Keys are role names compared with the dictionary's default, case-sensitive comparer.
		/// Case-insensitivity depends on callers supplying lower-cased names.
		/// </summary>
		private readonly IDictionary<string, RoleDefinition> _roleDefinitions = new Dictionary<string, RoleDefinition>();
		
		#endregion

		#region Properties

		/// <summary>
		/// the name of the category
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
		}
		
		public AccessIdentifier ValidAccessModes
		{
			get
			{
				return _validAccessModes;
			}
			
			set
			{
				_validAccessModes = value;
			}
		}

		public ICollection<RoleDefinition> RoleDefinitions
		{
			get
			{
				return _roleDefinitions.Values;
			}
		}
		
		#endregion

		#region Contructor

		/// <summary>
		/// Create a new instance of the PermissionCategory class.
		/// </summary>
		/// <param name="name">the case insensitive name of the category</param>
		public PermissionCategory(string name)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(name, "name");
				Logger.Debug("Name: "+name);
	
				_name = name;				
			}
		}

		#endregion
		
		#region Public

		/// <summary>
		/// Check if the passed role is allowed to use the access modes
		/// on the resource as defined in the category.
		/// </summary>
		/// <param name="roleName">case insensitive name of the role to check</param>
		/// <param name="resource">the resource to get the access for</param>
		/// <param name="access">case insensitive access modes to verify</param>
		/// <returns>
		/// True if role may use the access modes on resource, false if not.
		/// Attention: if the role is not defined in the category this method returns false!
		/// </returns>
		public bool HasAccess(string roleName, ResourceIdentifier resource, AccessIdentifier access)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(roleName, "roleName");
				Assert.AssertNotNull(resource, "resource");
				Assert.AssertNotNull(access, "access");
	
				RoleDefinition role;
				// An unknown role means no access rather than an error. This differs from
				// GetRoleDefinition, which throws.
				if (!_roleDefinitions.TryGetValue(roleName, out role))
				{
					return false;
				}
				
				return role.HasAccess(resource, access);
			}
		}

		/// <summary>
		/// Check if the passed Access instance if valid for this category.
		/// </summary>
		/// <param name="access">the instance to test</param>
		/// <returns>True if the instance is valid for this category, false if not.</returns>
		public bool IsValidAccessMode(AccessIdentifier access)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(access, "access");

				// Valid only if every requested mode is among the category's declared modes; a
				// single unknown mode makes the whole request invalid.
				return _validAccessModes.ContainsAll(access);
			    
			}
		}

		/// <summary>
		/// Adds a role definition to the category.
		/// The instance can verify any access combination for the role.
		/// The role name is case insensitive.
		/// </summary>
		/// <param name="role">defines the new role. role.Name determines the name of the role.</param>
		/// <exception cref="AuthorizationException">thrown if a role with the same name is already defined</exception>
		public void AddRoleDefinition(RoleDefinition role)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(role, "role");

				Logger.Debug("rolename: " + role.Name);
				// The first definition of a role wins; a second definition with the same name
				// throws, which fails the whole load.
				if (_roleDefinitions.ContainsKey(role.Name))
				{
					throw AuthorizationException.DuplicateRole(Name, role.Name);
				}

				_roleDefinitions.Add(role.Name, role);
			}
		}

		/// <summary>
		/// Returns the role definition for a specific role
		/// </summary>
		/// <param name="role">the role to return the definition for</param>
		/// <returns>The role definition object.</returns>
		/// <exception cref="AuthorizationException">role {0} is not defined in category {1}</exception>
		public RoleDefinition GetRoleDefinition(string role)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(role, "role");

				Logger.Debug("role: " + role);
				RoleDefinition roleDef;
				if (!_roleDefinitions.TryGetValue(role, out roleDef))
				{
					throw AuthorizationException.RoleNotFound(Name, role);
				}
	
				return roleDef;			
			}
		}

		/// <summary>
		/// Indicates if the category has a certain role definition
		/// </summary>
		/// <param name="role">the role to return the definition for</param>
		/// <returns>true if role is defined</returns>
		public bool HasRoleDefinition(string role)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(role, "role");

				Logger.Debug("role: " + role);

				bool hasRole = _roleDefinitions.ContainsKey(role);

				Logger.Debug("Hasrole: " + hasRole); 

				return hasRole;
			}
		}
		
		#endregion

		#region Override

		/// <summary>
		/// Build a user friendly string representation of the instance.
		/// </summary>
		/// <returns>
		/// user friendly string representation of the instance.
		/// </returns>
		public override string ToString()
		{
			using (LogManager.GetTracer(Logger))
			{
				StringBuilder builder = new StringBuilder();
				builder.Append(GetType());
				builder.Append("\r\nName = " + _name);
				builder.Append("\r\nValidAccessModes = " + _validAccessModes);
				builder.Append("\r\nRoleDefinitions = ");
				foreach (KeyValuePair<string, RoleDefinition> entry in _roleDefinitions)
				{
					builder.Append("\r\n[" + entry.Key + "] --> " + entry.Value);
				}
				       				
				return builder.ToString();				
			}
		}
		
		#endregion

	}
}
