using System;
using com.mivenia.framework.common.exception;
using com.mivenia.framework.common.message;

namespace com.mivenia.framework.authorization.exception
{
	/// <summary>
	/// the parent of all the exceptions in the authorization service .
	/// </summary>
	[Serializable]
	public class AuthorizationEnvironmentException : MiveniaException
	{
		/// <summary>
		/// Constructs a <see cref="AuthorizationEnvironmentException"/>.
		/// </summary>
		/// <param name="errorMessage">the error message.</param>
		public AuthorizationEnvironmentException( Message errorMessage ) : base( errorMessage )
		{
		}

		/// <summary>
		/// Constructs a <see cref="AuthorizationEnvironmentException"/>.
		/// </summary>
		/// <param name="errorMessage">the error message.</param>
		/// <param name="innerException">the inner exception.</param>
		public AuthorizationEnvironmentException( Message errorMessage, Exception innerException )
			: base( errorMessage, innerException )
		{
		}

		/// <summary>
		/// Error encountered when PermissionBuilder tries to read the permission.xml file.
		/// </summary>
		/// <param name="innerException">the inner exception..</param>
		/// <param name="filename">the permission access mapping file name.</param>
		/// <returns>the created <see cref="AuthorizationEnvironmentException"/>.</returns>
		public static AuthorizationEnvironmentException XmlFileMalformed( Exception innerException, string filename )
		{
			// Wraps the parse failure with the file name under message key Authorization_0016.
			return new AuthorizationEnvironmentException( new ErrorMessage( "Authorization_0016", filename ), innerException );
		}

		/// <summary>
		/// Error encountered when xsd file is not valid for PermissionBuilder.
		/// </summary>
		/// <param name="filename">the permission access mapping file name.</param>
		/// <param name="message">error message from XmlValidatingReader.</param>
		/// <returns>the created <see cref="AuthorizationEnvironmentException"/>.</returns>
		public static AuthorizationEnvironmentException XsdFileInvalid( string filename, string message )
		{
			// Carries the validator's own message text along with the file name, so no inner
			// exception is passed.
			return new AuthorizationEnvironmentException( new ErrorMessage( "Authorization_0017", filename, message ) );
		}

		/// <summary>
		/// Error encountered when the permission file can't be located during startup.
		/// </summary>
		/// <param name="filename">the permission access mapping file name.</param>
		/// <returns>the created <see cref="AuthorizationEnvironmentException"/>.</returns>
		public static AuthorizationEnvironmentException PermissionFileNotFound( string filename )
		{
			// Used when the file cannot be found at startup; there is no inner exception because
			// no I/O call failed.
			return new AuthorizationEnvironmentException( new ErrorMessage( "Authorization_0018", filename ) );
		}

		/// <summary>
		/// Error encountered when PermissionProvider tries to load permission.xml file.
		/// </summary>
		/// <param name="innerException">the inner exception.</param>
		/// <param name="filename">the permission access mapping file name.</param>
		/// <returns>the created <see cref="AuthorizationEnvironmentException"/>.</returns>
		public static AuthorizationEnvironmentException PermissionFileIo( Exception innerException, string filename )
		{
			// Permission-file I/O failure, kept apart from the role-file case below by message
			// key.
			return new AuthorizationEnvironmentException( new ErrorMessage( "Authorization_0019", filename ), innerException );
		}

		/// <summary>
		/// Error encountered when RoleProvider tries to load role.xml file.
		/// </summary>
		/// <param name="innerException">the inner exception.</param>
		/// <param name="filename">the role file name.</param>
		/// <returns>the created <see cref="AuthorizationEnvironmentException"/>.</returns>
		public static AuthorizationEnvironmentException RoleFileIo( Exception innerException, string filename )
		{
			// Role-file I/O failure keeps the original exception as the inner cause.
			return new AuthorizationEnvironmentException( new ErrorMessage( "Authorization_0020", filename ), innerException );
		}
	}
}
