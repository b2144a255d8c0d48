namespace com.mivenia.family.businessobjects.common
{
	public static class StringHelper
	{
		/// <summary>
		/// Wert ist Empty wenn null
		/// </summary>
		/// <param name="s">Zu prüfender Wert</param>
		/// <returns>Wert oder Empty</returns>
		public static string NotNull(this string s)
		{
			return s ?? string.Empty;
		}

		/// <summary>
		/// True wenn nicht null, nicht empty.
		/// </summary>
		/// <param name="s">Zu prüfender Wert</param>
		/// <returns>True wenn nicht null, nicht empty.</returns>
		public static bool NotEmpty(this string s)
		{
			return !string.IsNullOrEmpty(s);
		}

		/// <summary>
		/// Null wenn empty
		/// </summary>
		/// <param name="s">Zu prüfender Wert</param>
		/// <returns>Null wenn empty</returns>
		public static string NullIfEmpty(this string s)
		{
			return string.IsNullOrEmpty(s) ? null : s;
		}
	}
}
