/*
 * An event whose type is chosen per instance rather than fixed by the class. When the type is
 * Birth, the event cannot be deleted, and adding or removing it passes the full birthday to
 * Person's static birthday notifications. Other types only keep time, location and remark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.ereignis
{
  public class GeneralEvent : PersonEvent
  {
    private EventType _eventType;

    public GeneralEvent(EventType eventType, IEventTime eventTime, string location)
      : base(eventTime, location, string.Empty)
    {
      _eventType = eventType;
    }

    public GeneralEvent(EventType eventType, IEventTime eventTime, string location, string bemerkung)
      : base(eventTime, location, bemerkung.NotNull())
    {
      _eventType = eventType;
    }

    public GeneralEvent()
    {
    }

    public override bool CanBeDeleted
    {
      get
      {
        // Only Birth is excluded; every other type can be deleted.
        return !new[] { EventType.Birth }.Contains(_eventType);
      }
    }

    public override EventType EventType
    {
      get
      {
        return _eventType;
      }
    }

    public override bool AfterAdd(IPerson ego)
    {
      if (EventType == EventType.Birth)
      {
        // Needs a full day date; a birth known only to the month or year sends no notification.
        DateTime? birthday = this.YearMonthDay();
        if (birthday != null)
          Person.OnPersonGeburtstagGespeichert(birthday.Value, ego as Person);
      }
      return true;
    }

    public override bool AfterRemove(IPerson ego)
    {
      if (EventType == EventType.Birth)
      {
        DateTime? birthday = this.YearMonthDay();
        // Unlike AfterAdd, removal notifies only when ego is a Person.
        if (birthday != null && ego is Person)
          Person.OnPersonGeburtstagGeloescht(birthday.Value, ego as Person);
      }
      return true;
    }

    public override IEnumerable<IAttribute> Attributes
    {
      get
      {
        foreach (IAttribute attribute in base.Attributes)
        {
          yield return attribute;
        }
        // The setter lets the attribute change which type the event reports.
        yield return new EnumAttribute<EventType>("eventType", _eventType, t => _eventType = t);
      }
    }
  }
}
