/*
 * Stands in for an event time with no date: every date accessor is null, the texts are empty and
 * HasValue is false. The comparison methods treat it as earlier than any time. CompareTo instead
 * orders it after everything except another time without a value.
 */
using System;

namespace com.mivenia.family.businessobjects.person.ereignis
{
    public class EmptyEventTime : IEventTime, IComparable
    {
        public void Copy(out DateTime? timeStamp, out string technicalDate)
        {
            timeStamp = null;
            technicalDate = string.Empty;
        }

        public string TechnicalDate => string.Empty;

        public DateTime? TimeStamp => null;
        public DateTime? YearMonthDay => null;
        public DateTime? YearMonth => null;
        public DateTime? Year => null;
        public bool HasValue => false;

        public string DateDisplay()
        {
            return string.Empty;
        }

        public string GedcomDisplay()
        {
            return string.Empty;
        }

        public bool MorePreciseThan(IEventTime thanTime)
        {
            return false;
        }

        public bool LaterThan(IEventTime thanTime)
        {
            return false;
        }
        
        /// <summary>
        /// For any argument, including another empty time or null, EarlierThan and NotLaterThan
        /// return true and the other comparisons return false.
        /// </summary>
        public bool EarlierThan(IEventTime thanTime)
        {
            return true;
        }

        public bool NotLaterThan(IEventTime thanTime)
        {
            return true;
        }

        public bool NotEarlierThan(IEventTime thanTime)
        {
            return false;
        }

        public int? YearsSince()
        {
            return null;
        }

        public int? YearsBetween(IEventTime otherTime)
        {
            return null;
        }

        public int? MinimumDaysBetween(IEventTime otherTime)
        {
            return null;
        }

        /// <summary>
        /// Returns 0 only for an IEventTime without a value. For null, for any other object or for
        /// a dated time it returns 1, so sorting places an empty time after dated ones.
        /// </summary>
        public int CompareTo(object obj)
        {
            return obj is IEventTime time && !time.HasValue
                ? 0
                : 1;
        }
    }
}
