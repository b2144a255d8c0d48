/*
 * Extension methods that read and maintain a person's events: lookups by EventType, setting or
 * clearing the single event of a type, marriage tests, and birth-of-child bookkeeping. EventOfType
 * is the shared lookup, so EventDate, EventYear, SetEventTechnicalDate and CompleteEvents all
 * throw when a person has more than one event of the requested type. CompleteEvents ties the rest
 * together: it adds a missing partnership, adds a BirthOfChild event for each child through
 * AddBirthOfChild, and infers that the person is dead from children's and parents' dates, but only
 * while Lebt is still unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.businessobjects.person
{
    public static class PersonEventManagement
    {
        /// <summary>
        /// Shared by most methods here; its Logger is handed to LogManager.GetTracer so that each
        /// call runs inside a trace scope.
        /// </summary>
        public static ILogAdapter Logger = new LogAdapter(LogManager.GetLogger(typeof(PersonEventManagement)));
        /// <summary>
        /// Resolved from the application's root service when the class is first used; it supplies
        /// the localized text for the error in EventOfType and for the BirthOfChild description.
        /// </summary>
        public static IResourceManager ResourceManager = Application.Instanz.GetRootService<IResourceManager>();

        /// <summary>
        /// The trace scope covers only obtaining the sequence from the person; enumerating the
        /// result later happens outside the scope.
        /// </summary>
        public static IEnumerable<IPersonEvent> EventsOfType(this IPerson person, EventType type)
        {
            using(LogManager.GetTracer(Logger.Logger))
            {
                return person.EventsOfType(type);
            }
        }

        /// <summary>
        /// Returns the only event of the given type, or null when there is none. All matches are
        /// walked so that a duplicate is caught: 0 matches gives null, 1 gives that event, and 2 or
        /// more throw an ArgumentException that names the person and the type.
        /// </summary>
        public static IPersonEvent EventOfType(this IPerson person, EventType type)
        {
            using(LogManager.GetTracer(Logger.Logger))
            {
                int count = 0;
                IPersonEvent personEvent = null;

                foreach(var personEvent1 in person.EventsOfType(type))
                {
                    count++;
                    personEvent = personEvent1;
                }

                if(count > 1)
                    throw new ArgumentException(ResourceManager.GetMessage("zur_person_0_sind_mehrere_ereignisse_vom_typ_1_definiert_", person.Name, Converter.ConvertToString<EventType>(type)));

                return personEvent;
            }
        }

        /// <summary>
        /// Never returns null: a missing event gives EventTime.Empty, so callers can test the
        /// result's value instead.
        /// </summary>
        public static IEventTime EventDate(this IPerson person, EventType type)
        {
            using(LogManager.GetTracer(Logger.Logger))
            {
                var personEvent = EventOfType(person, type);
                return personEvent != null ? personEvent.EventTime : EventTime.Empty;
            }
        }

        /// <summary>
        /// The event passed on is null when the person has no event of that type.
        /// </summary>
        public static int? EventYear(this Person person, EventType type)
        {
            using(LogManager.GetTracer(Logger.Logger))
            {
                return PersonEventHelper.YearOfDate(EventOfType(person, type));
            }
        }

        /// <summary>
        /// Sets the time of the single event of the given type. An existing event is removed first
        /// and added back only when date has a value, so an undated call deletes it. When there is
        /// no existing event, one is created only for a dated call, by createEvent or, if none is
        /// given, as a GeneralEvent with empty texts.
        /// </summary>
        public static void SetEventTechnicalDate(
                this IPerson person,
                 EventType type,
                 IEventTime date,
                System.Func<EventType, IEventTime, PersonEvent> createEvent = null)
        {
            using(LogManager.GetTracer(Logger.Logger))
            {
                var personEvent = EventOfType(person, type) as PersonEvent;
                if(personEvent != null)
                {
                    person.RemovePersonEvent(personEvent);
                    if(date.HasValue)
                    {
                        personEvent.EventTime = date;
                        person.AddPersonEvent(personEvent);
                    }
                }
                else
                {
                    if(date.HasValue)
                    {
                        if(createEvent == null)
                            createEvent = (typ, dt) => new GeneralEvent(typ, dt, String.Empty, String.Empty);

                        personEvent = createEvent(type, date);
                        person.AddPersonEvent(personEvent);
                    }
                }
            }
        }

        /// <summary>
        /// Compares references over the person's Marriage events and returns true as soon as
        /// otherPerson is the wife or husband in one. The foreach casts every Marriage-type event
        /// to Marriage, so any other class stored under that type throws InvalidCastException.
        /// </summary>
        public static bool MarriedTo(this IPerson person, IPerson otherPerson)
        {
            using(LogManager.GetTracer(Logger.Logger))
            {
                foreach(Marriage ereignis in person.EventsOfType(EventType.Marriage))
                {
                    if(ereignis.Wife == otherPerson || ereignis.Husband == otherPerson)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Lazy filter over PersonEvents: nothing runs until the result is enumerated, and the
        /// trace scope stays open until that enumeration ends or is disposed.
        /// </summary>
        public static IEnumerable<IPersonEvent> FindEreignisse(this Person person, EventType typ)
        {
            using(LogManager.GetTracer(Logger.Logger))
            {
                foreach(var personEvent in person.PersonEvents)
                {
                    if(personEvent.EventType == typ)
                        yield return personEvent;
                }
            }
        }

        /// <summary>
        /// Adds at most one BirthOfChild per child. Nothing happens for a null child, for a child
        /// without a Birth, or for a child already referenced by one of the parent's BirthOfChild
        /// events.
        /// </summary>
        public static void AddBirthOfChild(this IPerson parent, IPerson child)
        {
            var childsBirth = child != null ? child.Birth : null;
            if(childsBirth == null)
                return;

            if(parent.PersonEvents.OfType<BirthOfChild>().Any(boc => boc.Child == child))
                return;

            var birthOfChild = new BirthOfChild(childsBirth, child, ResourceManager.GetMessage("geburtstag_von_0_", child.Name));
            parent.AddPersonEvent(birthOfChild);
            // A child born more than 85 years ago marks a parent of unknown status as dead; for
            // example, a child born 90 years back sets Lebt to false. A Lebt value that is already
            // set is never changed.
            if(!parent.Lebt.HasValue && PersonEventHelper.YearsSince(birthOfChild) > 85)
                parent.Lebt = false;
        }

        public static void RemoveBirthOfChild(this IPerson parent, IPerson child)
        {
            // ToArray copies the matches first, so that removing them does not change the
            // collection being enumerated.
            foreach(var birthOfChild in parent.PersonEvents.OfType<BirthOfChild>().Where(boc => boc.Child == child).ToArray())
                parent.RemovePersonEvent(birthOfChild);
        }

        public static void CompleteEvents(this IPerson person)
        {
            using(LogManager.GetTracer(Logger.Logger))
            {
                // Fall: person.CurrentPartner is set, but there is no partnership event.
                var currentPartner = person.CurrentPartner as Person;
                if(currentPartner != null && !person.MarriedTo(currentPartner))
                {
                    // Partnership not yet encoded
                    if(!(person.PersonEvents.OfType<Partnership>().Any(e => (e.PartnerA == person && e.PartnerB == currentPartner) || (e.PartnerB == person && e.PartnerA == currentPartner))))
                    {
                        person.AddPersonEvent(new Partnership(person, currentPartner, EventTime.Empty));
                    }
                }

                // Each child gets its birth event on this person. A child's death more than 85
                // years ago also marks the person as dead if Lebt is still unknown.
                foreach(Relationship child in person.Kinder)
                {
                    person.AddBirthOfChild(child.Relative);

                    if(child.Relative.Death != null)
                    {
                        if(!person.Lebt.HasValue && PersonEventHelper.YearsSince(child.Relative.Death) > 85)
                            person.Lebt = false;
                    }
                }

                // The parents' births count only while the status is still open: a mother or
                // father born more than 125 years ago means the person is taken as dead. Either
                // lookup throws if that parent has more than one Birth event.
                if(!person.Lebt.HasValue)
                {
                    var person1 = person.BiologicalMother as Person;
                    if(person1 != null)
                    {
                        var motherEreignis = person1.EventOfType(EventType.Birth);
                        if(motherEreignis != null)
                        {
                            if(PersonEventHelper.YearsSince(motherEreignis) > 125)
                                person.Lebt = false;
                        }
                    }
                }

                if(!person.Lebt.HasValue)
                {
                    var person1 = person.BiologicalFather as Person;
                    if(person1 != null)
                    {
                        var vaterEreignis = person1.EventOfType(EventType.Birth);
                        if(vaterEreignis != null)
                        {
                            if(PersonEventHelper.YearsSince(vaterEreignis) > 125)
                                person.Lebt = false;
                        }
                    }
                }
            }
        }
    }
}
