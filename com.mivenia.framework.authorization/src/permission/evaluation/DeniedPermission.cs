using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation
{
	/// <summary>
	/// Class representing a Permission onto a resource. 
	/// Includes requesting resource and requested access modes.
	/// </summary>
	public class DeniedPermission : Permission
	{
		#region Fields

		private static readonly ILog Logger = LogManager.GetLogger(typeof(DeniedPermission));
		
		#endregion

		#region Constructor

		/// <summary>
		/// Create a new instance of the DeniedPermission class
		/// </summary>
		/// <param name="resource">non null reference to resource this permission is about</param>
		/// <param name="access">non null reference to access modes this permission is about</param>
		public DeniedPermission(ResourceIdentifier resource, AccessIdentifier access)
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
		/// Check if the instance denies the requested access onto the requested resource.
		/// </summary>
		/// <param name="requestedResource">the resource to lookup</param>
		/// <param name="requestedAccess">the access mode(s) to lookup</param>
		/// <returns>if the instance denies the combination of resource and access this method returns true, otherwise false</returns>
		public bool IsDenied(ResourceIdentifier requestedResource, AccessIdentifier requestedAccess)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(requestedResource, "requestedResource");
				Assert.AssertNotNull(requestedAccess, "requestedAccess");

				Logger.Debug("requestedResource = " + requestedResource + "requestedAccess = " + requestedAccess);

				// it is sufficient to close the permission if one of the given requests is not allowed.
				bool isDenied = (Resource.Includes(requestedResource) || 
							requestedResource.Includes(Resource)) &&
						       Access.ContainsAtLeastOne(requestedAccess);

				Logger.Debug("IsDenied: " + isDenied); 

				return isDenied;
			}
		}

		#endregion

	}
}
