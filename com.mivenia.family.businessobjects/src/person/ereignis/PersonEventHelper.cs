/*
 * Extension methods that let date queries on person events tolerate null events and events without
 * a date, forwarding to the IEventTime only when every side involved is dated. Guarded queries
 * return false, null, an empty string or EventTime.Empty instead of throwing. Latest and Earliest
 * reduce a sequence with these comparisons, and GetEventTime turns a date control's text into an
 * event time.
 */
using System;
using System.Collections.Generic;
using com.mivenia.framework.gui.date;

namespace com.mivenia.family.businessobjects.person.ereignis
{
  public static class PersonEventHelper
  {
    public static bool HasDate(this IPersonEvent personEvent)
    {
      if (personEvent == null)
        return false;
      // A non-null event must have a non-null EventTime, or this line throws.
      return personEvent.EventTime.HasValue;
    }

    public static IEventTime EventTimeNullable(this IPersonEvent personEvent)
    {
      // Returns a new empty time rather than null, so callers can query the result without a null
      // check.
      if (personEvent == null || !HasDate(personEvent))
        return EventTime.Empty;

      return personEvent.EventTime;
    }

    public static string TechnicalDate(this IPersonEvent personEvent)
    {
      if (personEvent == null || !HasDate(personEvent))
        return string.Empty;

      return personEvent.EventTime.TechnicalDate;
    }

    public static DateTime? YearMonthDay(this IPersonEvent personEvent)
    {
      if (personEvent == null || !HasDate(personEvent))
        return null;

      return personEvent.EventTime.YearMonthDay;
    }

    public static int? YearOfDate(this IPersonEvent personEvent)
    {
      if (personEvent == null || !HasDate(personEvent))
        return null;

      DateTime? year = personEvent.EventTime.Year;
      if (year == null)
        return null;

      return year.Value.Year;
    }

    public static int? YearsSince(this IPersonEvent personEvent)
    {
      if (personEvent == null || !HasDate(personEvent))
        return null;
      
      return personEvent.EventTime.YearsSince();
    }

    public static int? YearsBetween(this IPersonEvent leftEvent, IPersonEvent rightEvent)
    {
      // Any missing or undated side yields null, never zero.
      if (leftEvent == null || rightEvent == null || !HasDate(leftEvent) || !HasDate(rightEvent))
        return null;

      return leftEvent.EventTime.YearsBetween(rightEvent.EventTime);
    }

    /// <summary>
    /// Minimum days between two events. Therfore possible uncertainties of date precision
    /// are covered by assuming the earliest date possible.
    /// </summary>
    /// <param name="leftEvent"></param>
    /// <param name="rightEvent"></param>
    /// <returns>minimum days between the two events</returns>
    public static int? MinimumDaysBetween(this IPersonEvent leftEvent, IPersonEvent rightEvent)
    {
      if (leftEvent == null || rightEvent == null || !HasDate(leftEvent) || !HasDate(rightEvent))
        return null;

      // Positive when the left event is later; EventTime fills imprecise dates with early values
      // on the left and late values on the right.
      return leftEvent.EventTime.MinimumDaysBetween(rightEvent.EventTime);
    }

    public static bool EarlierThan(this IPersonEvent leftEvent, IPersonEvent righEvent)
    {
      // False when either side is missing or undated, so a false result does not imply the
      // opposite order.
      if (leftEvent == null || righEvent == null || !HasDate(leftEvent) || !HasDate(righEvent))
        return false;

      return leftEvent.EventTime.EarlierThan(righEvent.EventTime);
    }

    public static bool NotLaterThan(this IPersonEvent leftEvent, IPersonEvent righEvent)
    {
      if (leftEvent == null || righEvent == null || !HasDate(leftEvent) || !HasDate(righEvent))
        return false;

      return leftEvent.EventTime.NotLaterThan(righEvent.EventTime);
    }

    public static bool NotEarlierThan(this IPersonEvent leftEvent, IPersonEvent righEvent)
    {
      if (leftEvent == null || righEvent == null || !HasDate(leftEvent) || !HasDate(righEvent))
        return false;

      return leftEvent.EventTime.NotEarlierThan(righEvent.EventTime);
    }

    public static bool LaterThan(this IPersonEvent leftEvent, IPersonEvent righEvent)
    {
      if (leftEvent == null || righEvent == null || !HasDate(leftEvent) || !HasDate(righEvent))
        return false;

      return leftEvent.EventTime.LaterThan(righEvent.EventTime);
    }

    /// <summary>
    /// Skips undated events and returns null when none is dated. A new event replaces the current
    /// one unless the current one is strictly later, so among events that compare equal at their
    /// shared precision the last in the sequence wins. Example: "1990" followed by 15 June 1990
    /// returns the second.
    /// </summary>
    public static IPersonEvent Latest(this IEnumerable<IPersonEvent> of)
    {
      IPersonEvent latest = null;
      foreach (IPersonEvent personEvent in of)
      {
        if (!personEvent.HasDate())
          continue;

        if (latest == null || !latest.LaterThan(personEvent))
          latest = personEvent;
      }
      return latest;
    }

    /// <summary>
    /// Mirrors Latest: among events that compare equal, the last in the sequence wins here too.
    /// </summary>
    public static IPersonEvent Earliest(this IEnumerable<IPersonEvent> of)
    {
      IPersonEvent earliest = null;
      foreach (IPersonEvent personEvent in of)
      {
        if (!personEvent.HasDate())
          continue;

        if (earliest == null || !earliest.EarlierThan(personEvent))
          earliest = personEvent;
      }
      return earliest;
    }

    public static IEventTime GetEventTime(this DateControl dateControl)
    {
      if (dateControl == null)
        return EventTime.Empty;

      // The control's Description text becomes a textual EventTime; a null control gives an empty
      // time.
      return new EventTime(dateControl.Description);
    }
  }
}
