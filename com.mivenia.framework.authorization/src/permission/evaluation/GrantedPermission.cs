using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation
{
	/// <summary>
	/// Class representing a Permission onto a resource. 
	/// Includes requesting resource and requested access modes.
	/// </summary>
	public class GrantedPermission : Permission
	{
		#region Fields

		private static readonly ILog Logger = LogManager.GetLogger(typeof(GrantedPermission));
		
		#endregion

		#region Constructor

		/// <summary>
		/// Create a new instance of the GrantedPermission class
		/// </summary>
		/// <param name="resource">non null reference to resource this permission is about</param>
		/// <param name="access">non null reference to access modes this permission is about</param>
		public GrantedPermission(ResourceIdentifier resource, AccessIdentifier access)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(resource, "resource");
				Assert.AssertNotNull(access, "access");
				
				Access = access;
				Resource = resource;
			}
		}

		#endregion
		
		#region Public

		/// <summary>
		/// Check if the instance grants the requested access onto the requested resource.
		/// </summary>
		/// <param name="requestedResource">the resource to lookup</param>
		/// <param name="requestedAccess">the access mode(s) to lookup</param>
		/// <returns>if the instance grants the combination of resource and access this method returns true, otherwise false</returns>
		public bool IsAllowed(ResourceIdentifier requestedResource, AccessIdentifier requestedAccess)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(requestedResource, "requestedResource");
				Assert.AssertNotNull(requestedAccess, "requestedAccess");

				Logger.Debug("requestedResource = " + requestedResource + "requestedAccess = " + requestedAccess);

				// if a request resource is not included in the permission resource
				// the permission does not grant this request.
				// an additional check is, wether the request shall not apply
				// for more access modes as the provided
			
				bool isAllowed = Resource.Includes(requestedResource) && 
					Access.ContainsAll(requestedAccess);

				Logger.Debug("IsAllowed: " + isAllowed); 

				return isAllowed;
			}
		}

		#endregion

	}
}
