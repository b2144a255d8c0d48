/*
 * Builds a person from a GEDCOM individual record. The person is created from given and last name,
 * announced through PersonAdded, and then given name variants, change date and sex. Pictures,
 * notes, addresses, attributes and events go to dedicated sub-parsers that all write into the same
 * person. The record's Attributes are fed to both the address parser and the attribute parser, so
 * each structure is read twice for different purposes.
 */
using System;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.gedcom.common;
using com.mivenia.gedcom.records;

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomIndividualParser : GedcomParser
    {
        private readonly IPictureService pictureService;
        private readonly ILocationService locationService;

        /// <summary>
        /// Fires before pictures, name details, notes and events are filled in, so handlers see a
        /// partly populated person.
        /// </summary>
        public event Action<IPerson> PersonAdded;

        public GedcomIndividualParser(IPictureService pictureService, ILocationService locationService, GedcomParser parent)
            : base(parent)
        {
            this.pictureService = pictureService;
            this.locationService = locationService;
        }

        public IPerson Parse(GedcomIndividualRecord record)
        {
            var person = new Person(NameHelper.GivenName(record), NameHelper.LastName(record));
            person.GedcomId = record.Id;

            if (PersonAdded != null)
                PersonAdded(person);

            // The person itself is passed as the image provider, so the photo paths and titles are
            // stored on it.
            var multimediaParser = new GedcomMultimediaParser(pictureService, person, this);
            multimediaParser.Parse(record);
            person.Spitzname = NameHelper.NickName(record);
            person.Nachname = NameHelper.LastName(record);
            person.Geburtsname = NameHelper.NameAtBirth(record);
            person.NamensVorsatz = NameHelper.NamePrefix(record);
            person.NamensZusatz = NameHelper.NameSuffix(record);
            // A ChangeDate of DateTime.MinValue counts as absent, and the import time is used
            // instead.
            person.LastChange = record.ChangeDate != DateTime.MinValue ? record.ChangeDate : (DateTime?)DateTime.Now;
            // Any sex other than Male or Female maps to Gender.Unknown.
            person.Geschlecht = record.Sex == Sex.Male ? Gender.Male : record.Sex == Sex.Female ? Gender.Female : Gender.Unknown;

            var notesParser = new GedcomPersonNotesParser(person, this);
            notesParser.Parse(record.Notes);

            var addresses = record.Attributes;
            var addressParser = new GedcomPersonAddressParser(locationService, person, this);
            addressParser.Parse(addresses);

            var attributeParser = new GedcomPersonAttributeParser(person, this);
            attributeParser.Parse(addresses);

            var eventParser = new GedcomPersonEventParser(pictureService, person, this);
            eventParser.Parse(record.Events);

            return person;
        }
    }
}
