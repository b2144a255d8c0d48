namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    /// <summary>
    /// The tabs of the location dialog.
    /// </summary>
    public enum LocationTab
    {
        Address,
        Map
    }
}
