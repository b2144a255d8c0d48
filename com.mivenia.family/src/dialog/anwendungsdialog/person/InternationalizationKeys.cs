namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    /// <summary>
    /// Resource keys of the event grid columns; each value is the key the resource manager looks up.
    /// </summary>
    internal static class InternationalizationKeys
    {
        public const string lblEreignTyp = "lblEreignTyp";
        public const string lblEreignAdresse = "lblEreignAdresse";
        public const string SourceOrCitation = "SourceOrCitation";
        public const string EventAdditionalInfo = "EventAdditionalInfo";
        public const string lblEreignOrt = "lblEreignOrt";
    }
}
