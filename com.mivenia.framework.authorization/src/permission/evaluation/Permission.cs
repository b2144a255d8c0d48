using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation
{
	/// <summary>
	/// Abstract base class representing an identifying authorization.
	/// Class representing a Permission onto a resource. 
	/// Includes requesting resource and requested access modes.
	/// </summary>
	public abstract class Permission
	{
		#region Properties

		/// <summary>
		/// Both properties are set by the constructors of GrantedPermission and DeniedPermission,
		/// which reject null.
		/// </summary>
		public ResourceIdentifier Resource { get; set; }
		public AccessIdentifier Access { get; set; }
		
		#endregion
		
		#region Public

		/// <summary>
		/// Build a user friendly string representation of the instance.
		/// </summary>
		/// <returns>
		/// user friendly string representation of the instance.
		/// </returns>
		public override string ToString()
		{
			// Used in log output; relies on the ToString methods of ResourceIdentifier and
			// AccessIdentifier.
			return GetType() + "[" + Resource + ", " + Access + "]";
		}
		
		#endregion
		
	}
}
