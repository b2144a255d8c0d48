using com.mivenia.framework.common.exception;
using com.mivenia.framework.common.message;

namespace com.mivenia.framework.authorization.exception
{
	/// <summary>
	/// the parent of all the exceptions in the authorization service.
	/// </summary>
	[System.Serializable]
	public class AuthorizationException : MiveniaException
	{
		/// <summary>
		/// Constructs a <see cref="AuthorizationException"/>.
		/// </summary>
		/// <param name="message">the error message.</param>
		public AuthorizationException( Message message ) : base( message )
		{
		}

		/// <summary>
		/// Error encountered when both of the tenses of a permission are either empty or invalid.
		/// </summary>
		/// <param name="category">the category name.</param>
		/// <param name="access">the invalid access imode sequence.</param>
		/// <returns>the created <see cref="AuthorizationException"/>.</returns>
		public static AuthorizationException InvalidAccessMode( string category, string access )
		{
			// Argument order is access first, then category, the reverse of the method parameters;
			// the message template relies on it.
			return new AuthorizationException( new ErrorMessage( "Authorization_0001", access, category ) );
		}

		/// <summary>
		/// Error encountered when a resourceId has invalid items.
		/// </summary>
		/// <param name="resourceId">the invalid resource id.</param>
		/// <returns>the created <see cref="AuthorizationException"/>.</returns>
		public static AuthorizationException ResourceIdInvalid( string resourceId )
		{
			// Receives either the raw id string or the quoted joined form, depending on which
			// ResourceIdentifier constructor failed.
			return new AuthorizationException( new ErrorMessage( "Authorization_0002", resourceId ) );
		}

		/// <summary>
		/// Error encountered when the specified category can't be found in the authorization model.
		/// </summary>
		/// <param name="category">the category name.</param>
		/// <returns>the created <see cref="AuthorizationException"/>.</returns>
		public static AuthorizationException CategoryNotFound( string category )
		{
			// Thrown when a role or permission names a category that has not been built yet, so
			// categories must come first.
			return new AuthorizationException( new ErrorMessage( "Authorization_0004", category ) );
		}

		/// <summary>
		/// Error encountered when the specified role can't be found.
		/// </summary>
		/// <param name="category">the category name.</param>
		/// <param name="role">the role name.</param>
		/// <returns>the created <see cref="AuthorizationException"/>.</returns>
		public static AuthorizationException RoleNotFound( string category, string role )
		{
			// Category comes before role in the message arguments.
			return new AuthorizationException( new ErrorMessage( "Authorization_0005", category, role ) );
		}

		/// <summary>
		/// Error encountered when an duplicate category found.
		/// </summary>
		/// <param name="category">the category name.</param>
		/// <returns>the created <see cref="AuthorizationException"/>.</returns>
		public static AuthorizationException DuplicateCategory( string category )
		{
			// The category name arrives already lowercased and trimmed from the builder.
			return new AuthorizationException( new ErrorMessage( "Authorization_0006", category ) );
		}

		/// <summary>
		/// Error encountered when an duplicate role found.
		/// </summary>
		/// <param name="category">the category name.</param>
		/// <param name="role">the duplicate role name.</param>
		/// <returns>the created <see cref="AuthorizationException"/>.</returns>
		public static AuthorizationException DuplicateRole( string category, string role )
		{
			// Category comes before role, the same order as RoleNotFound.
			return new AuthorizationException( new ErrorMessage( "Authorization_0007", category, role ) );
		}
	}
}
