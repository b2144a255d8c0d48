/*
 * Converts a person's GEDCOM event structures into person events and adds them to that person.
 * Each event type is mapped through a GedcomHelper factory. Types held once per person are dropped
 * if the person already has an event of that type. Multimedia is parsed into each event before it
 * is added.
 */
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.gedcom.common;
using com.mivenia.gedcom.structures;

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomPersonEventParser : GedcomParser
    {
        private readonly IPictureService _pictureService;
        private readonly IPerson _person;

        public GedcomPersonEventParser(IPictureService pictureService, IPerson person, GedcomParser parent) : base(parent)
        {
            _pictureService = pictureService;
            _person = person;
        }

        public void Parse(IEnumerable<GedcomEventStructure> events)
        {
            foreach (var gedcomEvent in events)
            {
                PersonEvent personEvent = null;
                // Defaults to true, so only the cases that clear it below are limited to one per
                // person.
                var allowDuplicate = true;
                // Birth, christening, adoption, cremation, naturalization and death are kept once per
                // person; burial, occupation, education and user-defined events may repeat.
                switch (gedcomEvent.IndividualEventType)
                {
                    case IndividualEventType.BIRTH:
                    case IndividualEventType.Christening:
                    case IndividualEventType.Adoption:
                    case IndividualEventType.Cremation:
                    case IndividualEventType.Naturalization:
                        allowDuplicate = false;
                        personEvent = GedcomHelper.Simple(gedcomEvent, Document, gedcomEvent.IndividualEventType);
                        break;
                    case IndividualEventType.Death:
                        allowDuplicate = false;
                        personEvent = GedcomHelper.Death(gedcomEvent, Document);
                        break;
                    case IndividualEventType.Burial:
                    case IndividualEventType.Occupation:
                        personEvent = GedcomHelper.Simple(gedcomEvent, Document, gedcomEvent.IndividualEventType);
                        break;
                    case IndividualEventType.Education:
                        personEvent = GedcomHelper.EducationDegree(gedcomEvent, Document);
                        break;
                    case IndividualEventType.UserDefined:
                        personEvent = GedcomHelper.UserDefined(gedcomEvent, Document);
                        break;
                    default:
                        // Any other event type becomes a move-to-place event only if it carries a
                        // place; otherwise it yields nothing.
                        if (GedcomHelper.HasPlace(gedcomEvent))
                        {
                            personEvent = GedcomHelper.MoveToPlace(gedcomEvent);
                        }

                        break;
                }

                // Covers the default case without a place and any null a helper returns; such
                // structures are skipped.
                if (personEvent == null)
                {
                    continue;
                }

                // The check also sees events added earlier in this loop, so the first occurrence
                // wins. For example, with two BIRTH structures the first is added and the second
                // is skipped.
                if (!allowDuplicate &&
                    !_person.PersonEvents.All(pe => pe.EventType != personEvent.EventType))
                {
                    continue;
                }

                // Runs only for events that pass the checks above, so skipped duplicates load no
                // pictures.
                new GedcomMultimediaParser(_pictureService, personEvent, this).Parse(gedcomEvent);

                _person.AddPersonEvent(personEvent);
            }
        }
    }
}
