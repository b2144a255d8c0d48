/*
 * Stands in for an absent person event. IsNotNull is false, text accessors return empty strings,
 * and lookups return null or false. Every setter discards its value, so the object never changes.
 * The EventTime, Location and photo-list getters build a fresh empty object on each read. The add,
 * update and remove hooks return true without doing anything.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.enumerations;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.ereignis
{
    public class EmptyPersonEvent : IPersonEvent, IImageProvider, INullable
    {
        #region implementation of IPersonEvent

        public Func<IPerson> GetPerson => null;
        /// <summary>
        /// Reports UserDefined rather than a dedicated value, so the event type alone does not
        /// reveal an empty event; IsNotNull does.
        /// </summary>
        public EventType EventType => EventType.UserDefined;
        public string TitleDisplay => string.Empty; 
        public string TypeDisplay => string.Empty;
        public string CustomTypeDisplay => string.Empty;
        public string ClassName => string.Empty;
        public bool CanBeDeleted => false;

        public IEventTime EventTime
        {
            // Each read creates a new EmptyEventTime, so two reads never return the same
            // reference; the setter stores nothing.
            get => new EmptyEventTime();
            set => _ = value;
        }

        public string EventTimeDisplay => string.Empty;
        public string Bemerkung => string.Empty;

        public Guid LocationId
        {
            get => Guid.Empty;
            set => _ = value;
        }

        public ILocation Location => new NullLocation();

        public string LocationName => string.Empty;
        public bool WithClassName => false;
        public string TechnicalDate => string.Empty;

        public string Describe()
        {
            return string.Empty;
        }

        public IPerson OtherPerson(IPerson ego, out string role)
        {
            role = string.Empty;
            return null;
        }

        /// <summary>
        /// Returns false with both outs set to null, so otherPerson and otherEvent are only usable
        /// after a true result.
        /// </summary>
        public bool LookupOppositeEvent(IPerson ego, IEventTime date, out IPerson otherPerson, out IPersonEvent otherEvent)
        {
            otherPerson = null;
            otherEvent = null;
            return false;
        }

        /// <summary>
        /// Yields null rather than another empty event, so callers get no opposite object to link.
        /// </summary>
        public IPersonEvent CreateOppositeEvent()
        {
            return null;
        }

        /// <summary>
        /// AfterAdd, AfterUpdate and AfterRemove all return true and change no state.
        /// </summary>
        public bool AfterAdd(IPerson ego)
        {
            return true;
        }

        public bool AfterUpdate(IPerson ego, IEventTime fromDate)
        {
            return true;
        }

        public bool AfterRemove(IPerson ego)
        {
            return true;
        }

        #endregion

        #region implementation of INullable

        public bool IsNotNull => false;

        #endregion

        #region implementation of IImageProvider

        /// <summary>
        /// Each read returns a new zero-length array, so enumeration yields nothing, and any
        /// assigned sequence is dropped.
        /// </summary>
        public IEnumerable<string> PhotoPathes { get => new string[0]; set => _ = value; }
        public IEnumerable<string> PhotoDescriptions { get => new string[0]; set => _ = value; }

        public bool PhotoExists => false;
        public Silhouette Silhouette => Silhouette.NoEvent;
        public string ImageTitle => string.Empty;

        #endregion
    }
}
