/*
 * An event whose type is always UserDefined and whose user-chosen name lives in one field.
 * ClassName reads and writes that field, CustomTypeDisplay and the title show it, and the
 * "customName" attribute exposes it, so a change through any of these shows in all.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.ereignis
{
  public class UserDefinedEvent : PersonEvent
  {
    private string _className;

    public UserDefinedEvent(string className, IEventTime eventTime, string location, string bemerkung)
      : base(eventTime, location, bemerkung.NotNull())
    {
      _className = className;
    }

    public UserDefinedEvent()
    {
    }

    public override EventType EventType
    {
      get
      {
        return EventType.UserDefined;
      }
    }

    public override string ClassName
    {
      get
      {
        return _className;
      }
      set
      {
        _className = value;
      }
    }

    public override bool WithClassName
    {
      get
      {
        return true;
      }
    }

    public override string CustomTypeDisplay
    {
      get
      {
        return _className;
      }
    }

    public override string TitleDisplay
    {
      get
      {
        // Puts the custom name before the general type text, e.g. the name "Graduation" gives
        // "Graduation (" followed by TypeDisplay and ")".
        return string.Format("{0} ({1})", CustomTypeDisplay, TypeDisplay);
      }
    }

    public override IEnumerable<IAttribute> Attributes
    {
      get
      {
        foreach (IAttribute attribute in base.Attributes)
        {
          yield return attribute;
        }
        yield return new StringAttribute("customName", true, _className, s => _className = s);
      }
    }
  }
}
