/*
 * Maps GEDCOM individual attributes onto person events and summary fields. Occupation yields a
 * start-of-occupation event and fills the first empty of two occupation slots. Education and
 * nobility yield a degree event and fill the education fields only for the first one carrying
 * data. A residence without an address becomes a move event, and any other attribute with a place
 * becomes a move-to-place event. Residences that carry an address are left to the address parser,
 * which receives the same list.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.gedcom.common;
using com.mivenia.gedcom.structures;

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomPersonAttributeParser : GedcomParser
    {
        private readonly IPerson person;

        public GedcomPersonAttributeParser(IPerson person, GedcomParser parent) : base(parent)
        {
            this.person = person;
        }

        public void Parse(IEnumerable<GedcomEventStructure> attributes)
        {
            foreach (var gedcomAttribute in attributes)
            {
                var e = gedcomAttribute;
                // Null entries are skipped.
                if (e != null)
                {
                    var parser = e.IndividualAttributeType;
                    switch (parser)
                    {
                        case IndividualAttributeType.OccupationType:
                            {
                                IEventTime date;
                                // The success result is ignored, so the event gets whatever the
                                // out parameter holds when parsing fails.
                                GedcomHelper.TryParseDate(e.Date, out date);
                                // The description is the attribute value, or the additional data
                                // when the value is empty.
                                person.AddPersonEvent(new GeneralEvent(EventType.StartOfOccupation, date, GedcomHelper.Place(e), string.IsNullOrEmpty(e.Data) ? GedcomHelper.AdditionalData(e, Document) : e.Data));
                            }
                            // A third or later occupation is kept only as an event, not in the
                            // slots.
                            if (!string.IsNullOrEmpty(e.Data))
                            {
                                if (string.IsNullOrEmpty(person.OccupationOne))
                                    person.OccupationOne = e.Data;
                                else if (string.IsNullOrEmpty(person.OccupationTwo))
                                    person.OccupationTwo = e.Data;
                            }
                            break;
                        case IndividualAttributeType.Education:
                        case IndividualAttributeType.Nobility:
                            person.AddPersonEvent(GedcomHelper.EducationDegree(e, Document));
                            if (!string.IsNullOrEmpty(e.Data))
                            {
                                // Only the first degree with data fills the education fields;
                                // later ones exist only as events.
                                if (string.IsNullOrEmpty(person.EducationDegree))
                                {
                                    person.EducationDegree = e.Data;
                                    person.EducationLocation = GedcomHelper.Place(e);
                                    IEventTime time;
                                    // An unparseable date leaves EducationDate empty.
                                    person.EducationDate = GedcomHelper.TryParseDate(e.Date, out time) ? time.TechnicalDate : string.Empty;
                                }
                            }
                            break;
                        case IndividualAttributeType.Residence:
                            // Residences with an address are skipped here because the address
                            // parser handles them.
                            if (e.Address == null)
                            {
                                IEventTime date;
                                GedcomHelper.TryParseDate(e.Date, out date);
                                person.AddPersonEvent(new GeneralEvent(EventType.MoveToPlace, date, GedcomHelper.Place(e), GedcomHelper.AdditionalData(e, Document)));
                            }
                            break;
                        default:
                            // Other attributes without a place are dropped.
                            if (GedcomHelper.HasPlace(e))
                                person.AddPersonEvent(GedcomHelper.MoveToPlace(e));
                            break;
                    }
                }
            }
        }
    }
}
