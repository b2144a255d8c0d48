/*
 * Reads an individual's values from its child lines. This covers the first NAME structure, the SEX
 * value, the CHAN date, and the event and attribute structures picked by tag. Nothing is cached:
 * each property queries the child records again on every read. Events and Attributes use tag sets
 * that share no tag, so no structure lands in both lists. Children with only family-event tags,
 * such as MARR, are in neither list.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using com.mivenia.gedcom.common;
using com.mivenia.gedcom.structures;

#endregion

namespace com.mivenia.gedcom.records
{
    /// <summary>
    /// An INDI record.
    /// </summary>
    public class GedcomIndividualRecord : GedcomRecord
    {
        /// <summary>
        /// The first NAME structure, or null.
        /// </summary>
        public GedcomNameStructure Name => ChildRecords.OfType<GedcomNameStructure>().FirstOrDefault();

        public Sex Sex
        {
            get
            {
                // The value is trimmed and upper-cased before the switch. For example, " f " gives
                // Female. An empty value or any other letter gives Unknown.
                switch (ValueOf("SEX").Trim().ToUpperInvariant())
                {
                    case "M":
                        return Sex.Male;
                    case "F":
                        return Sex.Female;
                }
                return Sex.Unknown;
            }
        }

        /// <summary>
        /// The date of the CHAN structure ("05 MAR 2020"); DateTime.MinValue when there is none.
        /// </summary>
        public DateTime ChangeDate
        {
            get
            {
                DateTime date;
                // A missing CHAN or DATE becomes the empty string and fails to parse, which yields
                // DateTime.MinValue. A date with a time or in another layout, such as "1990", also
                // gives MinValue.
                return DateTime.TryParseExact(Child("CHAN")?.ValueOf("DATE") ?? string.Empty, "d MMM yyyy", CultureInfo.InvariantCulture,
                    DateTimeStyles.AllowWhiteSpaces, out date) ? date : DateTime.MinValue;
            }
        }

        public List<GedcomEventStructure> Events => Structures(GedcomEventStructure.IndividualEventTags);

        public List<GedcomEventStructure> Attributes => Structures(GedcomEventStructure.AttributeTags);

        private List<GedcomEventStructure> Structures(ICollection<string> tags)
        {
            // Tags are matched exactly against the set. A structure is included only when its Tag
            // is one of the given tags.
            return ChildRecords.OfType<GedcomEventStructure>().Where(e => tags.Contains(e.Tag)).ToList();
        }
    }
}
