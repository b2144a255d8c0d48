/*
 * Imports one GEDCOM family record into the person model. Husband and wife references are resolved
 * to persons, the two are linked as partners, the record's events go to a marriage parser, each
 * unmarried-partnership event is mirrored onto both persons, and a children parser then attaches
 * the children. The partner link is made inside a PartnerContext scope, and its divorced flag and
 * date are set before AddRelative is called within it. Either spouse may be missing: the partner
 * steps are then skipped, but the marriage and children parsers still run with a null person.
 */
using System;
using System.Linq;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.gedcom.records;

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomFamilyParser : GedcomParser
    {
        /// <summary>
        /// Raised once per couple after both spouses are linked, with a "male &amp; female" name
        /// label.
        /// </summary>
        public event Action<string> ProgressStep;

        public GedcomFamilyParser(GedcomParser parent) : base(parent) { }

        public void Parse(GedcomFamilyRecord record)
        {
            IPerson oppositePerson = null;
            IPersonEvent opposite = null;
            IPerson male = null, female = null;
            if (!string.IsNullOrEmpty(record.Husband))
            {
                // The reference is first resolved to its individual record, and that record's Id
                // is used to find the person.
                var husbandRef = SelectIndividualRecord(record.Husband);
                male = SelectPerson(husbandRef.Id);
            }
            if (!string.IsNullOrEmpty(record.Wife))
            {
                var wifeRef = SelectIndividualRecord(record.Wife);
                female = SelectPerson(wifeRef.Id);
            }

            var events = record.Events;
            // Keeps generic EVEN events whose type detail matches EventNotMarried, ignoring case.
            // The list is materialized because it is read twice: once for the link date and once
            // in the loop below.
            var partnerships = events.Where(e => e.Tag == GedcomTokens.Event &&
                string.Equals(e.TypeDetail, GedcomTokens.EventNotMarried, StringComparison.OrdinalIgnoreCase)).ToList();

            if (male != null && female != null)
            {
                using (PartnerContext.Create())
                {
                    PartnerContext.SetDivorced(GedcomHelper.Divorced(events));
                    // The first unmarried partnership wins over the marriage event as the date
                    // source. If neither exists, no date is set in the context.
                    var current = partnerships.FirstOrDefault() ?? GedcomHelper.Marriage(events);
                    // A date that cannot be parsed is stored as EventTime.Empty rather than being
                    // skipped.
                    if (current != null)
                        PartnerContext.SetDate(GedcomHelper.TryParseDate(current.Date, out var date) ? date : EventTime.Empty);

                    // The relation is added from the male side only, using the context values set
                    // above.
                    male.AddRelative(female, PartnerBase.PartnerObjekt);
                }
                ProgressStep?.Invoke($"{male.Name} & {female.Name}");
            }
            // Runs even when one or both spouses are null.
            new GedcomMarriageParser(male, female, this).Parse(events);

            if (male != null && female != null)
            {
                foreach (var gedcomPartnership in partnerships)
                {
                    var date = GedcomHelper.TryParseDate(gedcomPartnership.Date, out var parsedDate)
                        ? parsedDate
                        : EventTime.Empty;

                    string place = gedcomPartnership.Place != null ? gedcomPartnership.Place.Place : string.Empty;
                    string notes = GedcomHelper.AdditionalData(gedcomPartnership, Document);

                    // Finds an existing Partnership on the male side for this pair, in either
                    // order, with an equal event time. A second partnership event with the same
                    // date therefore updates place and notes instead of adding a duplicate.
                    var bond = male.PersonEvents.OfType<Partnership>().FirstOrDefault(e =>
                        (e.PartnerA == male && e.PartnerB == female ||
                         e.PartnerA == female && e.PartnerB == male) &&
                        e.EventTime.CompareTo(date) == 0);
                    if (bond == null)
                    {
                        // Each partner gets its own Partnership object with itself as PartnerA.
                        male.AddPersonEvent(new Partnership(male, female, date, place, notes));
                        female.AddPersonEvent(new Partnership(female, male, date, place, notes));
                    }
                    else
                    {
                        bond.LocationName = place;
                        bond.Bemerkung = notes;
                        // The matching event on the female side is looked up and given the same
                        // place and notes. If it is not found, only the male side is updated.
                        if (bond.LookupOppositeEvent(male, date, out oppositePerson, out opposite))
                        {
                            var oppositeBond = (Partnership)opposite;
                            oppositeBond.LocationName = place;
                            oppositeBond.Bemerkung = notes;
                        }
                    }
                }
            }

            // Receives the same spouses, so either may be null here too.
            var childrenParser = new GedcomChildrenParser(male, female, this);
            childrenParser.Parse(record);
        }
    }
}
