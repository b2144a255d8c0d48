// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
using System.Collections.Generic;

namespace com.mivenia.family.resources
{
    /// <summary>
    /// Looks up German display texts in a fixed in-memory table. ResourceKeys, by contrast, holds
    /// bare keys.
    /// </summary>
    public static class FamilyResource
    {
        /// <summary>
        /// Most keys have the form Person.&lt;Name&gt;.Label. The table is filled once, when the
        /// class is first used. A duplicate key would make the collection initializer throw during
        /// type initialization. Values may repeat: Children and Kids both map to "Kinder".
        /// </summary>
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "Person.Ancestors.Label", "Vorfahren" }, { "Person.Boyfriend.Label", "Freund" }, { "Person.ChildFrom.Label", "Kind von" },
            { "Person.Children.Label", "Kinder" }, { "Person.CloseRelatives.Label", "Nahe Verwandte" }, { "Person.Daughter.Label", "Tochter" },
            { "Person.Descendants.Label", "Nachkommen" }, { "Person.ExtendedRelatives.Label", "Weitere Verwandte" }, { "Person.Friends.Label", "Freunde" },
            { "Person.Girlfriend.Label", "Freundin" }, { "Person.Kids.Label", "Kinder" }, { "Person.Sibling.Label", "Geschwister" },
            { "Person.Son.Label", "Sohn" }, { "Verwandschaft.PartnerIn.Label", "Partner/in" }
        };

        /// <summary>The text for the key; an unknown key is given back as it is.</summary>
        public static string GetString(string key) => Texts.TryGetValue(key, out string text) ? text : key;
    }

    /// <summary>
    /// Nested static classes group the keys by area. Most members return their own name as the key.
    /// </summary>
    public static class ResourceKeys
    {
        public static class Anwendungsdialog
        {
            public static string ASSIGN_ADDRESS_COMPLETE => "ASSIGN_ADDRESS_COMPLETE";
            public static string ASSIGN_ADDRESS_NOT_POSSIBLE => "ASSIGN_ADDRESS_NOT_POSSIBLE";
            public static string DATA_REMOVE => "DATA_REMOVE";
            public static string DATA_REMOVE_FOR_PERSON => "DATA_REMOVE_FOR_PERSON";
        }

        public static class Onlinehilfe
        {
            public static class HTML
            {
                public static string PERSON_PARTNER_BLOCK => "PERSON_PARTNER_BLOCK";
                public static string PERSON_SIBLING => "PERSON_SIBLING";
            }
        }

        public static class Questions
        {
            /// <summary>
            /// Unlike its neighbours, this value is display text rather than a key. Passing it to
            /// FamilyResource.GetString returns the same text, because unknown keys come back
            /// unchanged.
            /// </summary>
            public static string ASSIGN_ADDRESS => "Die Adresse auch für die minderjährigen Kinder übernehmen?";
        }
    }
}
