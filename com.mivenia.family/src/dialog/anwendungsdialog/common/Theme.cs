namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	/// <summary>
	/// The subject a ribbon tab page belongs to; Other for pages without one.
	/// </summary>
	public enum Theme
	{
		Other,
		Person,
		Location,
		Graphics,
		Administration
	}
}
