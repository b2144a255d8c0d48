// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.family.dialog.anwendungsdialog.main
{
    /// <summary>
    /// Expression-bodied properties, evaluated on each read and never null; ExportTitle and
    /// ImportPersonError return display texts rather than their names.
    /// </summary>
    public static class ApplicationResourceIds
    {
        public static string ExportActionLabel => "ExportActionLabel";
        public static string ExportTitle => "Fotos vor dem Export prüfen";
        /// <summary>
        /// General_New and General_Update return whatever DlgReviewExportedPersons holds in
        /// OperationInsert and OperationUpdate, read each time, so these two and that dialog's
        /// values always match.
        /// </summary>
        public static string General_New => person.eximp.DlgReviewExportedPersons.OperationInsert;
        public static string General_Update => person.eximp.DlgReviewExportedPersons.OperationUpdate;
        public static string ImportIProgressMessage => "ImportIProgressMessage";
        public static string ImportPersonError => "Die Person konnte nicht importiert werden.";
        public static string ImportPersonsAddedMessage => "ImportPersonsAddedMessage";
        public static string ImportPersonsCheckMessage => "ImportPersonsCheckMessage";
        public static string ImportPersonsTotalMessage => "ImportPersonsTotalMessage";
        public static string ImportPersonsUpdatedMessage => "ImportPersonsUpdatedMessage";
        public static string LocationRemove => "LocationRemove";
        public static string Todo10 => "Todo10";
        public static string Todo11 => "Todo11";
        public static string Todo12 => "Todo12";
        public static string Todo13 => "Todo13";
        public static string Todo14 => "Todo14";
        public static string Todo15 => "Todo15";
        public static string Todo6 => "Todo6";
        public static string Todo7 => "Todo7";
        public static string Todo8 => "Todo8";
        public static string Warning => "Warning";
    }
}
