using System;

namespace com.mivenia.family.application
{
    /// <summary>
    /// All available user roles (levels).
    /// </summary>
	public class UserRole
	{
        /// <summary>
        /// Each constant's value equals its own name, in the same letter case.
        /// </summary>
        public const String Normal = "Normal";
        public const String Expert = "Expert";
        public const String Support = "Support";
	}
}
