namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	/// <summary>
	/// Counts the images for a search option, for a date or without one.
	/// </summary>
	public delegate void UpdateCountsDelegate(bool restrictDate, string parameter1, string parameter2, int day, int month, int year, out uint numberOfImagesForDateOnly, out uint numberOfImagesForLocation, out uint numberOfImagesForSingleLocation, out uint numberOfImagesForLocationWithCategory);
}
