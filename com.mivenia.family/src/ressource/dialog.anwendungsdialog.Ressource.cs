// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
using com.mivenia.family.application;

namespace com.mivenia.family.dialog.anwendungsdialog
{
    public static class Ressource
    {
        public static string DIALOG_NAME_LOCATION => DallaNorApplication.DialogConstants.Location;
        public static string DIALOG_NAME_PERSON => DallaNorApplication.DialogConstants.Person;
        public static string Str_InfoNoPerson => "Str_InfoNoPerson";
        public static string Str_InfoTitle => "Str_InfoTitle";
    }
}
