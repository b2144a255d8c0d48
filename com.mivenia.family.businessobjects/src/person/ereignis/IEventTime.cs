using System;

namespace com.mivenia.family.businessobjects.person.ereignis
{
    /// <summary>
    /// Event date with variable precision; CompareTo also takes part in ordering.
    /// </summary>
    public interface IEventTime : IComparable
    {
        /// <summary>
        /// Gives the time stamp and the technical date string together.
        /// </summary>
        void Copy(out DateTime? timeStamp, out string technicalDate);
        /// <summary>
        /// yyyy-mm-dd 1789-12-xx  or
        /// yyyy-mm-xx 1789-12-xx  or 
        /// yyyy-xx-xx 1789-xx-xx  or
        /// xxxx-xx-xx binär 0
        /// </summary>
        string TechnicalDate { get;}

        DateTime? TimeStamp { get;}

        /// <summary>
        /// YearMonthDay, YearMonth and Year are null when the date is not that precise.
        /// </summary>
        DateTime? YearMonthDay{ get;}

        DateTime? YearMonth { get;}

        DateTime? Year { get;}

        /// <summary>
        /// False for the all-unknown xxxx-xx-xx date.
        /// </summary>
        bool HasValue { get;}

        string DateDisplay();

        string GedcomDisplay();

        /// <summary>
        /// True when this time is known to a finer unit, for example a day against only a year.
        /// </summary>
        bool MorePreciseThan(IEventTime thanTime);

        bool LaterThan(IEventTime thanTime);

        bool EarlierThan(IEventTime thanTime);

        /// <summary>
        /// NotLaterThan and NotEarlierThan are separate from EarlierThan and LaterThan, because
        /// partial dates may not be ordered strictly.
        /// </summary>
        bool NotLaterThan(IEventTime thanTime);

        bool NotEarlierThan(IEventTime thanTime);
        /// <summary>
        /// Methode liefert die Jahre zwischen dem ZeitPunkt und jetzt,
        /// oder null, wenn bestimmung der Jhare nicht möglich.
        /// </summary>
        /// <returns></returns>
        int? YearsSince();

        /// <summary>
        /// Null when either date does not allow the years to be worked out.
        /// </summary>
        int? YearsBetween(IEventTime otherTime);

        /// <summary>
        /// Lowest possible number of days between the dates, taking partial dates into account.
        /// </summary>
        int? MinimumDaysBetween(IEventTime otherTime);
    }
}
