namespace com.mivenia.family
{
	/// <summary>
	/// Fixed texts and name parts of the family data.
	/// </summary>
	public static class ConstDataFamily
	{
		/// <summary>Folder beside a family file that holds its pictures.</summary>
		public const string AssetFolderSuffix = "-photos";

		/// <summary>Suffix of the picture files in the picture folder (the picture service lists them so).</summary>
		public const string PictureFileSuffix = ".png";

		/// <summary>A rule description that is already the text to show: "{0}" is the person's name.</summary>
		public const string STATICRULES_DESC_TODO = "{0}";

		public const string STATICADDRESS_REGION_UNGEOC = "-";
	}

	/// <summary>
	/// File format of the family file.
	/// </summary>
	public static class ConstFileFormat
	{
		public const string ProjectFileExtension = ".pfy";
	}
}
