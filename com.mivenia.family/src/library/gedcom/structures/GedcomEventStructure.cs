/*
 * Reads one GEDCOM event or attribute line and its children: date, place, address, type, cause,
 * contact values and the line's own value. Three tag sets decide which lines count as individual
 * events, attributes or family events. IsEvent accepts a tag from any of them. The three type
 * properties each map the tag through their own switch, independently of the sets. A tag can
 * therefore have a type in more than one of them, or none at all.
 */
#region

using System.Collections.Generic;
using System.Linq;
using com.mivenia.gedcom.common;

#endregion

namespace com.mivenia.gedcom.structures
{
    /// <summary>
    /// An event or attribute of an individual, or an event of a family, with its date, place, address and notes.
    /// </summary>
    public class GedcomEventStructure : GedcomStructure
    {
        #region Tags

        /// <summary>
        /// Each set splits its string at single blanks and compares tags case-sensitively. CENS and
        /// EVEN are both individual and family event tags.
        /// </summary>
        internal static readonly ISet<string> IndividualEventTags = Set("BIRT CHR DEAT BURI CREM ADOP BAPM BARM BASM BLES CHRA CONF FCOM ORDN NATU EMIG IMMI CENS PROB WILL GRAD RETI EVEN");
        internal static readonly ISet<string> AttributeTags = Set("CAST DSCR EDUC IDNO NATI NCHI NMR OCCU PROP RELI RESI SSN TITL");
        internal static readonly ISet<string> FamilyEventTags = Set("ANUL CENS DIV DIVF ENGA MARR MARB MARC MARL MARS EVEN");

        /// <summary>
        /// This is true for a tag in any of the three sets. It does not tell which set the tag came
        /// from.
        /// </summary>
        internal static bool IsEvent(string tag)
        {
            return IndividualEventTags.Contains(tag) || AttributeTags.Contains(tag) || FamilyEventTags.Contains(tag);
        }

        private static ISet<string> Set(string tags)
        {
            // Splitting at ' ' means two blanks in a row would add an empty tag. The strings above
            // use one blank between tags.
            return new HashSet<string>(tags.Split(' '));
        }

        #endregion

        #region Values

        /// <summary>
        /// The DATE as written, such as "ABT 1900"; an empty string when there is none.
        /// </summary>
        public string Date => ValueOf("DATE");

        /// <summary>
        /// Place and Address take the first such child, or null when there is none.
        /// </summary>
        public GedcomPlaceStructure Place => ChildRecords.OfType<GedcomPlaceStructure>().FirstOrDefault();

        public GedcomAddressStructure Address => ChildRecords.OfType<GedcomAddressStructure>().FirstOrDefault();

        /// <summary>
        /// The TYPE, such as the kind of an EVEN.
        /// </summary>
        public string TypeDetail => ValueOf("TYPE");

        public string Cause => ValueOf("CAUS");

        /// <summary>
        /// The value of the event line itself, such as the occupation of OCCU.
        /// </summary>
        public string Data => Value;

        /// <summary>
        /// These return every child line with the tag, in record order. The sequence is empty when
        /// there are none.
        /// </summary>
        public IEnumerable<string> PhoneNumbers => ValuesOf("PHON");

        public IEnumerable<string> EmailAdresses => ValuesOf("EMAIL");

        public IEnumerable<string> WebSites => ValuesOf("WWW");

        public IEnumerable<string> FaxNumbers => ValuesOf("FAX");

        #endregion

        #region Types

        public IndividualEventType IndividualEventType
        {
            get
            {
                // Only these tags have an individual event type; every other tag, such as CHRA,
                // CONF or RETI, gives None. OCCU and EDUC are attribute tags but still get an
                // event type here.
                switch (Tag)
                {
                    case "BIRT":
                        return IndividualEventType.BIRTH;
                    case "BAPM":
                        return IndividualEventType.BAPTISM;
                    case "CHR":
                        return IndividualEventType.CHRISTENING;
                    case "ADOP":
                        return IndividualEventType.Adoption;
                    case "CREM":
                        return IndividualEventType.Cremation;
                    case "NATU":
                        return IndividualEventType.Naturalization;
                    case "DEAT":
                        return IndividualEventType.Death;
                    case "BURI":
                        return IndividualEventType.Burial;
                    case "OCCU":
                        return IndividualEventType.Occupation;
                    case "EDUC":
                        return IndividualEventType.Education;
                    case "GRAD":
                        return IndividualEventType.GRADUATION;
                    case "IMMI":
                        return IndividualEventType.IMMIGRATION;
                    case "EMIG":
                        return IndividualEventType.EMIGRATION;
                    case "EVEN":
                        return IndividualEventType.UserDefined;
                }
                return IndividualEventType.None;
            }
        }

        public FamilyEventType FamilyEventType
        {
            get
            {
                // Only MARR, DIV, DIVF and ANUL are mapped. Other family tags, such as ENGA or
                // MARB, give NONE.
                switch (Tag)
                {
                    case "MARR":
                        return FamilyEventType.MARRIED;
                    case "DIV":
                        return FamilyEventType.DIVORCE;
                    case "DIVF":
                        return FamilyEventType.DIVORCE_FILING;
                    case "ANUL":
                        return FamilyEventType.ANNULMENT;
                }
                return FamilyEventType.NONE;
            }
        }

        public IndividualAttributeType IndividualAttributeType
        {
            get
            {
                // OCCU, EDUC, TITL and RESI are mapped. Any other attribute tag gives None.
                switch (Tag)
                {
                    case "OCCU":
                        return IndividualAttributeType.OccupationType;
                    case "EDUC":
                        return IndividualAttributeType.Education;
                    case "TITL":
                        return IndividualAttributeType.Nobility;
                    case "RESI":
                        return IndividualAttributeType.Residence;
                }
                return IndividualAttributeType.None;
            }
        }

        #endregion
    }
}
