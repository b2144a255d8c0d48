// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    public static class Ressources
    {
        public static string BuildListUnassignedLocations => "BuildListUnassignedLocations";
        public static string Buildlocationliste => "Buildlocationliste";
        public static string HomeLocationassistant => "HomeLocationassistant";
        public static string LinklistAllLocations => "LinklistAllLocations";
        public static string LocationList => "LocationList";
        public static string Locationassistant => "Locationassistant";
    }
}
