#region

using System;
using System.Linq;

#endregion

namespace com.mivenia.gedcom.structures
{
    /// <summary>
    /// A NAME such as "Anna Maria /Meier/" with its parts GIVN, SURN, NICK, NPFX and NSFX.
    /// </summary>
    public class GedcomNameStructure : GedcomStructure
    {
        public string FullName => Value;

        /// <summary>
        /// GIVN, or else the text before the first slash.
        /// </summary>
        public string GivenName => Or(ValueOf("GIVN"), Value.Split('/')[0].Trim());

        /// <summary>
        /// SURN, or else the text between the slashes.
        /// </summary>
        public string LastName => Or(ValueOf("SURN"), Value.Split('/').Length > 1 ? Value.Split('/')[1].Trim() : string.Empty);

        public string NickName => ValueOf("NICK");

        public string Prefix => ValueOf("NPFX");

        public string Suffix => ValueOf("NSFX");

        /// <summary>
        /// The last name of the individual's NAME of TYPE birth or maiden.
        /// </summary>
        public string NameAtBirth =>
            Parent?.ChildRecords.OfType<GedcomNameStructure>()
                .FirstOrDefault(n => n.ValueOf("TYPE").Equals("birth", StringComparison.OrdinalIgnoreCase)
                                     || n.ValueOf("TYPE").Equals("maiden", StringComparison.OrdinalIgnoreCase))
                ?.LastName ?? string.Empty;

        private static string Or(string value, string fallback)
        {
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
