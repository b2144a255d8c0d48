using com.mivenia.family.application;

namespace com.mivenia.family.anwendungsdialog.eventreactions
{
    /// <summary>
    /// Names of the dialogs the location admin page switches to.
    /// </summary>
    public static class EventTyp
    {
        public const string DlgLocationList = DallaNorApplication.DialogConstants.LocationList;
        public const string DlgLocationListUnassocuated = DallaNorApplication.DialogConstants.LocationListUnassigned;
        public const string DlgHomelAssistant = DallaNorApplication.DialogConstants.Location;
    }
}
