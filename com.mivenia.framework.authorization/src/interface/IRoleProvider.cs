using System.Collections.Generic;

namespace com.mivenia.framework.authorization.@interface
{
    /// <summary>
    /// Supplies the role names held by a user.
    /// </summary>
    public interface IRoleProvider
    {
        /// <summary>
        /// Returns the role names for the given user id.
        /// </summary>
        IList<string> GetRoles(string userId);

        /// <summary>
        /// the <see cref="IRoleProvider"/> should go all the way from cache to row in case it's cached.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Ask the provider whether the role has been changed in the last call.
        /// </summary>
        /// <returns>true if changed.</returns>
        bool HasChanged();
    }
}
