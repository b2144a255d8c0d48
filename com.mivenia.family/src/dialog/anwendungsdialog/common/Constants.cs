namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	/// <summary>
	/// Picture file extensions accepted by drag and drop, and the texts of the sub dialog paging.
	/// </summary>
	internal static class Constants
	{
		public const string JPEG = ".jpg";
		public const string PNG = ".png";
		public const string BMP = ".bmp";
		public const string GIF = ".gif";
		public const string SubDialogContext = "SubDialogNavigation";
		public const string FirstSubEntity_0_of_1_detected = "Erster Eintrag {0} von {1} erreicht";
		public const string LastSubEntity_0_of_1_detected = "Letzter Eintrag {0} von {1} erreicht";
	}

	/// <summary>
	/// Where a picture is taken from.
	/// </summary>
	public enum ImageSource
	{
		FromFileSystem,
		FromMiveniaDatabase
	}
}
