/*
 * Converts parsed GEDCOM event structures into the program's person events and answers questions
 * about a family's event list. Each event builder reads its date through TryParseDate, which
 * cleans the raw text with DatePattern.Prepare and tries the patterns of DatePattern.All in order,
 * using the first one that matches. An empty or unmatched date yields EventTime.Empty, and the
 * event is still created without a date. The place comes from Place, which gives an empty string
 * when no place is attached. The remark comes from AdditionalData, which joins inline notes with
 * notes looked up by reference in the document.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

using com.mivenia.gedcom;
using com.mivenia.gedcom.common;
using com.mivenia.gedcom.structures;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.service.gedcom.patterns;
using com.mivenia.framework.common.logging;

#endregion

namespace com.mivenia.family.service.gedcom
{
    /// <summary>
    /// helperclass for gedcom conversion
    /// </summary>
    public static class GedcomHelper
    {
        /// <summary>
        /// Shared logger; it is written to only when a non-empty date matches no pattern.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof (GedcomHelper));

        /// <summary>
        /// Simple personevents, that have a date and a place
        /// </summary>
        /// <param name="structure"></param>
        /// <param name="document"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static PersonEvent Simple(this GedcomEventStructure structure, GedcomDocument document, IndividualEventType type) {
            // The result of TryParseDate is ignored: on failure time is EventTime.Empty, so the
            // event is built without a date. Convert throws ArgumentException for an individual
            // event type it does not list.
            IEventTime time;
            TryParseDate(structure.Date, out time);
            return new GeneralEvent(type.Convert(), time, Place(structure), structure.AdditionalData(document));
        }

        public static PersonEvent UserDefined(this GedcomEventStructure structure, GedcomDocument document)
        {
            IEventTime time;
            TryParseDate(structure.Date, out time);
            // A null detail is treated as empty and becomes a user-defined event.
            switch ((structure.TypeDetail ?? string.Empty).ToUpper().Trim())
            {
                // The detail is upper-cased and trimmed first, so " umzug " also gives a
                // MoveToPlace. Any other detail keeps its original, unchanged text as the
                // user-defined event type.
                case "MOVETOPLACE":
                case "UMZUG":
                    return new MoveToPlace(time, Place(structure), structure.AdditionalData(document));
            }
            return new UserDefinedEvent(structure.TypeDetail, time, Place(structure), structure.AdditionalData(document));
        }

        public static bool HasPlace(this GedcomEventStructure structure)
        {
            return structure.Place != null && !string.IsNullOrEmpty(structure.Place.Place);
        }

        public static PersonEvent MoveToPlace(this GedcomEventStructure structure)
        {
            IEventTime time;
            TryParseDate(structure.Date, out time);
            // Unlike the other builders, the remark here is the structure's own Data, not the
            // notes collected from the document.
            return new MoveToPlace(time, Place(structure), structure.Data);
        }

        public static PersonEvent Death(this GedcomEventStructure structure, GedcomDocument document)
        {
            IEventTime time;
            TryParseDate(structure.Date, out time);
            // The third constructor argument is passed empty and the GEDCOM cause goes into the
            // fourth; the notes become Bemerkung.
            var death = new Death(time, Place(structure), string.Empty, structure.Cause) { Bemerkung = structure.AdditionalData(document) };
            return death;
        }

        public static PersonEvent Occupation(this GedcomEventStructure structure) {
            IEventTime time;
            TryParseDate(structure.Date, out time);
            // An occupation is always stored as its start, with the structure's Data as the
            // remark.
            return new GeneralEvent(EventType.StartOfOccupation, time, Place(structure), structure.Data);
        }

        public static PersonEvent EducationDegree(this GedcomEventStructure structure, GedcomDocument document)
        {
            var data = structure.Data;
            string gradeSource = data;
            IEventTime time;
            TryParseDate(structure.Date, out time);
            // The structure's Data is passed as the degree text, and the notes go into Bemerkung.
            var grade = new EducationDegree(time, Place(structure), string.Empty, gradeSource) { Bemerkung = structure.AdditionalData(document) };
            return grade;
        }

        /// <summary>
        /// Returns true at the first structure whose detail is exactly "Legal Divorce" (a
        /// case-sensitive comparison), or whose type is an annulment, divorce or divorce filing. An
        /// empty list gives false.
        /// </summary>
        public static bool Divorced(this IEnumerable<GedcomEventStructure> structures)
        {
            foreach (var structure in structures)
            {
                var hasLegalDivDetail = structure.TypeDetail == "Legal Divorce";
                if (hasLegalDivDetail)
                    return true;
                switch (structure.FamilyEventType)
                {
                    case FamilyEventType.ANNULMENT:
                    case FamilyEventType.DIVORCE:
                    case FamilyEventType.DIVORCE_FILING:
                        return true;
                }
            }
            return false;
        }

        public static bool Married(this IEnumerable<GedcomEventStructure> structures) {
            foreach (var structure in structures)
            {
                if (structure.FamilyEventType == FamilyEventType.MARRIED)
                    return true;
            }
            return false;
        }

        public static GedcomEventStructure Marriage(this IEnumerable<GedcomEventStructure> structures) {
            // Returns null when no structure is of type MARRIED.
            return structures.FirstOrDefault(s => s.FamilyEventType == FamilyEventType.MARRIED);
        }

        /// <summary>
        /// Baptism and christening both map to Christening, and level of education and graduation
        /// both map to EducationDegree. Any unlisted value throws.
        /// </summary>
        private static EventType Convert(this IndividualEventType type) {
            switch (type) {
                case IndividualEventType.BIRTH:
                    return EventType.Birth;
                case IndividualEventType.BAPTISM:
                    return EventType.Christening;
                case IndividualEventType.CHRISTENING:
                    return EventType.Christening;
                case IndividualEventType.LEVEL_OF_EDUCATION:
                    return EventType.EducationDegree;
                case IndividualEventType.GRADUATION:
                    return EventType.EducationDegree;
                case IndividualEventType.IMMIGRATION:
                    return EventType.Immigration;
                case IndividualEventType.EMIGRATION:
                    return EventType.Emigration;
                case IndividualEventType.Adoption:
                    return EventType.Adoption;
                case IndividualEventType.Cremation:
                    return EventType.Cremation;
                case IndividualEventType.Naturalization:
                    return EventType.Naturalization;
                case IndividualEventType.Burial:
                    return EventType.Burial;
                case IndividualEventType.Occupation:
                    return EventType.StartOfOccupation;
            }
            throw new ArgumentException(string.Format(@"the type '{0}' cannot be converted", type));
        }

        /// <summary>
        /// A note with an XRefId is resolved in the document and its record's Data is used; a
        /// reference that resolves to no record yields null through the null-conditional and is
        /// skipped. A note without a reference uses its inline Data. Empty texts are dropped and
        /// the rest are joined by single spaces, so a structure with no usable notes gives an empty
        /// string.
        /// </summary>
        internal static string AdditionalData(this GedcomStructure structure, GedcomDocument document) {
            var notesCollector = new List<string>();

            foreach (GedcomNoteStructure noteStructure in structure.Notes)
            {
                var xref = string.IsNullOrEmpty(noteStructure.XRefId)
                    ? null
                    : document.SelectNoteRecord(noteStructure.XRefId);

                var final = !string.IsNullOrEmpty(noteStructure.XRefId)
                    ? xref?.Data
                    : noteStructure.Data;

                if (string.IsNullOrEmpty(final))
                    continue;
                notesCollector.Add(final);
            }

            return string.Join(" ", notesCollector.ToArray());
        }

        public static string Place(this GedcomEventStructure structure) {
            return structure.Place == null ? string.Empty : structure.Place.Place;
        }

        /// <summary>
        /// Returns true only when a pattern matched and its result HasValue; the out value is
        /// assigned on every path. Only the first matching pattern is applied: if its Apply gives
        /// no value, the later patterns are not tried. For example, "12 MAR 1901" is taken by
        /// DayMonthYearPattern.
        /// </summary>
        public static bool TryParseDate(this string gedcomDate, out IEventTime eventDate) {
            // Prepare calls TrimStart on its input, so a null date is not passed to it and
            // returns false.
            var preparedString = gedcomDate == null ? null : DatePattern.Prepare(gedcomDate);
            
            if (!string.IsNullOrEmpty(preparedString))
            {
                foreach (var pattern in DatePattern.All)
                {
                    if (pattern.Match(preparedString))
                    {
                        eventDate = pattern.Apply();
                        return eventDate.HasValue;
                    }
                }
                // The raw input is logged, not the prepared text.
                LOGGER.Error(string.Format(@"the date '{0}' is unknown", gedcomDate));
                eventDate = EventTime.Empty;
            }
            else
            {
                eventDate = EventTime.Empty;
            }
            return false;
        }
    }
}
