using System;
using System.Collections.Generic;
using System.Threading;
using com.mivenia.framework.authorization.exception;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.authorization.permission.builder;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation
{
	
	/// <summary>
	/// Answers access checks from cached permission categories and from the role provider. Both are
	/// refreshed lazily on calls to RoleHasAccess once their timeouts pass. Configure must be
	/// called first.
	/// </summary>
	public class AuthorizationService: IAuthorizationService
	{
		/// <summary>Logger of this class</summary>
		private static readonly ILog Logger = LogManager.GetLogger(typeof(AuthorizationService));

		#region Properties

		public IPermissionProvider PermissionProvider {get; private set; }

		public IRoleProvider RoleProvider {get; private set; }

		/// <summary>
		/// The categories contained in the definition file.
		/// The keys are the category names.
		/// </summary>
		private IDictionary<string, PermissionCategory> _permissionCategories;
		
		/// <summary>
		/// Indicates if the cached value of the permissions are no longer valid
		/// because the timeout they are cached has passed.
		/// 
		/// True if permissions have timed out an need to be updated
		/// </summary>
		public bool PermissionHasTimedOut
		{
			get
			{
				// A zero timeout makes this always true, so the file check runs on every call.
				return DateTime.Now - _lastPermissionCheck >= _permissionTimeout;
			}
		}
		
		/// <summary>
		/// the last DateTime the permission definition has been checked for changes
		/// </summary>
		private DateTime _lastPermissionCheck;
		
		/// <summary>
		/// the last DateTime the role definition has been checked for changes
		/// </summary>
		private DateTime _lastRoleCheck;

		/// <summary>
		/// Time period after that the permission definitions become marked invalid
		/// </summary>
		private TimeSpan _permissionTimeout;
		
		/// <summary>
		/// Time period after that the role definitions become marked invalid
		/// </summary>
		private TimeSpan _roleTimeout;

		/// <summary>
		/// Indicates if the cached value of the roles are no longer valid
		/// because the timeout they are cached has passed.
		/// 
		/// True if roles have timed out and need to be updated
		/// </summary>
		public bool RoleHasTimedOut
		{
			get
			{
				return DateTime.Now - _lastRoleCheck >= _roleTimeout;
			}			
		}
		
		#endregion
		
		#region Constructor

		/// <summary>
		/// Create a new instance of class AuthorizationService
		/// </summary>
		public AuthorizationService()
		{
			_lock = new ReaderWriterLock();
		}

		#endregion

		#region Public

		/// <summary>
		/// Configure the authorization service. Must be called before using the service.
		/// </summary>
		/// <param name="roleProvider">role definitions defaults: XmlRoleProvider</param>
		/// <param name="permissionProvider">permission definitions default: XmlPermissionProvider</param>
		public void Configure(IRoleProvider roleProvider, IPermissionProvider permissionProvider, TimeSpan permissionTimeout, TimeSpan roleTimeout)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(roleProvider, "roleProvider");
				Assert.AssertNotNull(permissionProvider, "permissionProvider");
				// TimeSpan is a value type, so these two checks can never fail.
				Assert.AssertNotNull(permissionTimeout, "permissionTimeout");
				Assert.AssertNotNull(roleTimeout, "roleTimeout");
				
				Logger.Info("permissionTimeout = " + permissionTimeout.ToString() + "roleTimeout = " + roleTimeout.ToString());
				
				this.RoleProvider = roleProvider;
				this.PermissionProvider = permissionProvider;
				
				this._permissionTimeout = permissionTimeout;
				this._roleTimeout = roleTimeout;
	
				this.RoleProvider = roleProvider;
	
				// load permission
				LoadPermissions();
	
				// load role definitions initialy done by role provider
				
				// init timeouts
				_lastPermissionCheck = DateTime.Now;
				_lastRoleCheck = DateTime.Now;
			}
		}

		public bool RoleHasAccess(string userId, string roleName, string permissionCategory, string resourceId,
			params string[] accessModes)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(RoleProvider, "service not initialized");
				Assert.AssertNotNull(PermissionProvider, " service not initialized");
				Assert.AssertNotNull(userId, "userId");
				Assert.AssertNotNull(permissionCategory, "permissionCategory");
				Assert.AssertNotNull(resourceId, "resourceId");
				Assert.AssertNotNull(accessModes, "accessModes");
				Assert.AssertTrue(accessModes.Length != 0, "must specify at least one access mode");

				Logger.Debug("userId = \"" + userId + "\"" +
								 "permissionCategory = \"" + permissionCategory + "\"" +
								 "resourceId = " + resourceId +
								 "requested acccess modes: " + accessModes.Length);

				permissionCategory = permissionCategory.ToLower();
				resourceId = resourceId.ToLower();
				// This changes the caller's accessModes array in place.
				ToLower(accessModes);

				// Updates run before the reader lock is taken, because UpdatePermissions needs the
				// writer lock. Acquiring it while holding a reader lock on the same
				// ReaderWriterLock would not work.
				UpdatePermissions();
				UpdateRoles();
				
				ResourceIdentifier resource = new ResourceIdentifier(resourceId);
				AccessIdentifier access = new AccessIdentifier(accessModes);
	
				// check wether category exists
				PermissionCategory category;
				// This lookup and the validity check happen outside the reader lock, on whichever
				// category dictionary is current at that moment.
				if (!_permissionCategories.TryGetValue(permissionCategory, out category))
				{
					throw AuthorizationException.CategoryNotFound(permissionCategory);
				}
	
				// check wether access is a valid set of access modes for this category
				if (!category.IsValidAccessMode(access))
				{
					throw AuthorizationException.InvalidAccessMode(permissionCategory, access.ToString());
				}
	
				_lock.AcquireReaderLock(-1);
				try
				{
					IList<String> persRoleSet = RoleProvider.GetRoles(userId);

					Assert.AssertNotNull(persRoleSet, "RoleProvider returns null!");

					// user has to be a member of the role in question
					if (!String.IsNullOrEmpty(roleName) && !persRoleSet.Contains(roleName))
					{
						throw AuthorizationException.RoleNotFound(permissionCategory, roleName);
					}

					// now check wether access is ok
					bool isAllowed = false;
					// go trough all roles if no role is provided.
					foreach (string role in persRoleSet)
					{
						// check if role is the one we are looking for
						if (String.IsNullOrEmpty(roleName) // look for every role definition in that category
							|| role.Equals(roleName) // did we get the desired one?
							)
						{
							// The first role that grants access decides the result; denials in
							// other roles cannot override it.
							if (category.HasAccess(role, resource, access))
							{
								isAllowed = true;
								break;
							}
						}
					}

					Logger.Debug("returns: " + isAllowed);

					return isAllowed;
				}
				finally
				{
					_lock.ReleaseReaderLock();
				}
			}
		}

		#endregion
		
		#region Lock

		/// <summary>
		/// The lock used to synchronise between reads and writes
		/// from/into the cached permission.
		/// Write operations updating the permission must acquire a write lock.
		/// Read operation have to acquire a reader lock.
		/// </summary>
		private readonly ReaderWriterLock _lock; 

		#endregion

		#region Private

		/// <summary>
		/// Checks wether the timeout for the permissions has passed and updates the permissions if necessary.
		/// </summary>
		private void UpdatePermissions()
		{
			using (LogManager.GetTracer(Logger))
			{
				if (!PermissionHasTimedOut)
				{
					return;
				}
				
				// The timestamp is updated whether or not a reload happened, so the file is
				// stat'ed at most once per timeout. A failed LoadPermissions throws before this
				// point, so the check is retried on the next call.
				if (PermissionProvider.HasChanged())
				{
					_lock.AcquireWriterLock(-1);
					try
					{
						LoadPermissions();
					}

					finally
					{
						_lock.ReleaseWriterLock();
					}
				}		
				
				// note that the permission definition file has been checked for any changes
				_lastPermissionCheck = DateTime.Now;
			}
		}

		/// <summary>
		/// Checks wether the timeout for the roles has passed and updates the roles if necessary.
		/// </summary>
		private void UpdateRoles()
		{
			using (LogManager.GetTracer(Logger))
			{
				if (!RoleHasTimedOut)
				{
					return;
				}
				
				// roles are refreshed each time the timeout has passed
				RoleProvider.Refresh();
					
					// note that the role definition file has been checked for any changes
				_lastRoleCheck = DateTime.Now;
			}
		}

		/// <summary>
		/// Load the permissions using the configured PermissionProvider.
		/// </summary>
		private void LoadPermissions()
		{
			using (LogManager.GetTracer(Logger))
			{
				PermissionBuilder builder = new PermissionBuilder();
				
				PermissionProvider.Construct(builder);
				
				// The whole dictionary is replaced in one assignment, so readers see either the
				// old set of categories or the new one.
				this._permissionCategories = builder.Categories;
			}
		}
		
		/// <summary>
		/// Convert all elements of passed list into lower case
		/// </summary>
		/// <param name="stringList">list of Strings to convert</param>
		private static void ToLower(IList<string> stringList)
		{
			using (LogManager.GetTracer(Logger))
			{
				for (int index = 0; index < stringList.Count; index++)
				{
					stringList[index] = stringList[index].ToLower();
				}
			}
		}

		#endregion
		
	}
}
