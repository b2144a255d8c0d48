/*
 * An event that carries an extra Fachrichtung value alongside the remark. The value travels two
 * ways: it is merged into and split out of the Bemerkung text through RemarkHelper, and it is
 * exposed separately as the "scienceField" attribute, whose setter writes the same field.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.location;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.ereignis
{
  public class EducationDegree : PersonEvent
  {
    private string _fachrichtung;

    public EducationDegree(IEventTime eventTime, string location, string remark, string fachrichtung)
      : base(eventTime, location, remark)
    {
      _fachrichtung = fachrichtung;
    }

    public EducationDegree()
    {
    }

    public string Fachrichtung
    {
      get
      {
        return _fachrichtung;
      }
    }

    public override EventType EventType
    {
      get
      {
        return EventType.EducationDegree;
      } 
    }

    public override string Bemerkung
    {
      get
      {
        // Combines the base remark with the labelled Fachrichtung value on every read; the
        // combined text is never stored.
        return RemarkHelper.CombineLabelValueRemark(base.Bemerkung, "Fachrichtung", _fachrichtung);
      }
      set
      {
        string label;
        string remark;
        RemarkHelper.SplitValueAndRemark(value, "Fachrichtung", out label, out remark);
        // Only a non-empty label overwrites the field, so text without the label keeps the
        // previous Fachrichtung while all of the text goes to the base remark.
        if (!string.IsNullOrEmpty(label))
        {
          _fachrichtung = label;
        }
        base.Bemerkung = remark;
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
        yield return new StringAttribute("scienceField", true, _fachrichtung, s => _fachrichtung = s);
      }
    }
  }
}
