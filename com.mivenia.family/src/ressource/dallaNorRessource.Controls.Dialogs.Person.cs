// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace dallaNorRessource.Controls.Dialogs.Person
{
    public static class SchlüsselWörterRessource
    {
        public static class GetLabel
        {
            public static string Child => "Child";
            public static string Children => "Children";
            public static string CurrentLifePartner => "CurrentLifePartner";
            public static string Father => "Father";
            public static string Friend => "Friend";
            public static string Mother => "Mother";
            public static string Parent => "Parent";
            public static string Sibling => "Sibling";
            public static string Siblings => "Siblings";
        }

        public static class GetMessage
        {
            public static string CurrentLifePartnerSet => "CurrentLifePartnerSet";
            public static string RelationshipConflict => "RelationshipConflict";
        }
    }
}
