/*
 * Contract for one event in a person's life: EventType, a settable IEventTime and location Guid,
 * display texts and a resolved ILocation. OtherPerson, LookupOppositeEvent and CreateOppositeEvent
 * deal with a counterpart event on another person, and AfterAdd, AfterUpdate and AfterRemove each
 * take the person concerned as ego.
 */
using System;

using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.ereignis
{
    public interface IPersonEvent : IImageProvider, INullable
    {
        /// <summary>
        /// A function rather than a stored IPerson, so the person is fetched each time it is
        /// invoked.
        /// </summary>
        Func<IPerson> GetPerson { get; }

        EventType EventType { get; }

        string TitleDisplay { get;}

        string TypeDisplay { get;}

        string CustomTypeDisplay { get; }

        string ClassName { get;}

        bool CanBeDeleted { get; }

        IEventTime EventTime { get; set; }

        string EventTimeDisplay { get; }

        String Bemerkung { get; }

        Guid LocationId { get; set; }

        ILocation Location { get;}

        string LocationName { get;}

        bool WithClassName { get; }

        String TechnicalDate { get; }

        String Describe();

        IPerson OtherPerson(IPerson ego, out String role);

        bool LookupOppositeEvent(IPerson ego, IEventTime date, out IPerson otherPerson, out IPersonEvent otherEvent);

        IPersonEvent CreateOppositeEvent();

        bool AfterAdd(IPerson ego);

        bool AfterUpdate(IPerson ego, IEventTime fromDate);

        bool AfterRemove(IPerson ego);
    }
}
