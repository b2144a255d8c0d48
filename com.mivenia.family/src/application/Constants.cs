namespace com.mivenia.family.application
{
	/// <summary>
	/// Resource keys the dialogs are registered with: description, caption and icon of each
	/// dialog's info panel.
	/// </summary>
	public static class Constants
	{
		public const string DialogFilePathProduct = "Product";
		public const string DialogFilePathAdmin = "Admin";
		public const string DialogFilePathDeveloper = "Developer";
		public const string DialogFilePathUser = "User";
		public const string DialogFilePathAlpha = "Alpha";
		public const string DialogFilePathBeta = "Beta";
		public const string DialogFilePathScanner = "Scanner";
		public const string DialogFilePathAmiga = "Amiga";
		public const string DialogFilePathMac = "Mac";
		public const string DialogFilePathWindows = "Windows";
		public const string DialogFilePathNotebook = "Notebook";
	}
}
