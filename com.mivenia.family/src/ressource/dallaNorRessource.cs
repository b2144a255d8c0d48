// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace dallaNorRessource
{
    public static class LabelIdentifier
    {
        public static string APPLICATION_WINDOW_TITLE => "APPLICATION_WINDOW_TITLE";
        public static string MESSAGE_ABOUT_IMPORTING_ADDRESS => "MESSAGE_ABOUT_IMPORTING_ADDRESS";
    }

    public static class MessageIdentifier
    {
        public static string ARE_THE_DATA_OF_PERSON_TO_CONFIRM_DELETION => "ARE_THE_DATA_OF_PERSON_TO_CONFIRM_DELETION";
    }

    public static class SchluesselWoerter
    {
        public static class Support
        {
            public static class DefineContext
            {
                /// <summary>The context name under which RelationFailure writes the reason of a failed relation check.</summary>
                public static string RelationCheckContext => "relationCheck";
            }
        }
    }
}
