/*
 * Base for events that bind two partners, with one male and one female slot. OtherPerson picks
 * whichever slot is not ego. The After hooks keep the other partner in step by asking that person
 * to add, update or remove the partnership. LookupOppositeEvent finds the matching event on the
 * other partner by type and time. Both slots are written as "Male" and "Female" nodes and restored
 * through CreateFor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.family.businessobjects.person.routing.descriptions;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.ereignis
{
  /// <summary>
  /// Verlobung und Partnerschaft
  /// </summary>
  public abstract class PromiseOfPartnership : PersonEvent
  {
    private Person _malePartner;
    private Person _femalePartner;

    protected PromiseOfPartnership(IEventTime startDate, string location, string remark)
      : base(startDate, location, remark)
    {
    }

    protected PromiseOfPartnership(IPersonEvent relatedEvent, string remark)
      : base(relatedEvent, remark)
    {
    }
    protected PromiseOfPartnership()
    {
    }

    public IPerson MalePartner
    {
      get
      {
        return _malePartner;
      }
      set
      {
        // Stored only if the value is a Person; any other IPerson leaves the slot null.
        _malePartner = value as Person;
      }
    }

    public IPerson FemalePartner
    {
      get
      {
        return _femalePartner;
      }
      set
      {
        _femalePartner = value as Person;
      }
    }

    public override IPerson OtherPerson(IPerson ego, out string role)
    {
      // The flag passed to PartnerDescription is whether ego is the female partner.
      role = new PartnerDescription(ego == _femalePartner, false).Describe();

      // Returns the male partner unless ego is that partner; if ego is in neither slot, the male
      // partner is returned.
      if (ego != _malePartner)
        return _malePartner;
      return _femalePartner;
    }

    public override bool LookupOppositeEvent(IPerson ego, IEventTime date, out IPerson otherPerson, out IPersonEvent otherEvent)
    {
      string role;
      otherPerson = OtherPerson(ego, out role);
      // Matches the same event type and a time that CompareTo rates equal to date, or to this
      // event's own time when date is null. Because CompareTo also weighs precision, a year-only
      // time does not match a full date in that year.
      otherEvent = otherPerson == null ? null : otherPerson.PersonEvents.FirstOrDefault(pe => pe.EventType == EventType && pe.EventTime.CompareTo(date ?? EventTime) == 0);
      return otherPerson != null && otherEvent != null;
    }

    public override bool AfterAdd(IPerson ego)
    {
      string role;
      IPerson otherPerson = OtherPerson(ego, out role);
      if (otherPerson != null)
      {
        // Passes this event's time, so the other partner records the partnership with the same
        // date.
        otherPerson.AddPartner(ego, EventTime);
      }
      return true;
    }

    public override bool AfterUpdate(IPerson ego, IEventTime fromDate)
    {
      string role;
      IPerson otherPerson = OtherPerson(ego, out role);
      if (otherPerson != null)
      {
        // The other partner's result becomes this hook's result; fromDate is not used here.
        return otherPerson.UpdatePartnerInfo(ego, EventTime);
      }
      return true;
    }

    public override bool AfterRemove(IPerson ego)
    {
      string role;
      IPerson otherPerson = OtherPerson(ego, out role);
      // Nothing is removed when there is no other partner, when the other is a temporary person,
      // or when Partnership.HasRemainingPartnerEvent returns true for the pair; each of these
      // returns true.
      if (otherPerson == null || otherPerson.IsTempPerson || Partnership.HasRemainingPartnerEvent(ego, otherPerson))
        return true;

      return otherPerson.RemovePartner(ego);
    }

    public override IEnumerable<ISerializable> Nodes
    {
      get
      {
        foreach (ISerializable node in base.Nodes)
        {
          yield return node;
        }
        // The node names must match the cases in CreateFor.
        yield return new SerializableReference("Male", _malePartner);
        yield return new SerializableReference("Female", _femalePartner);
      }
    }

    public override ISerializable CreateFor(string nodeName)
    {
      switch (nodeName)
      {
        case "Male":
          // The callbacks assign either a new Person or the resolved reference, cast to Person, to
          // the matching slot.
          return new SerializableReference(nodeName,
                                           t => _malePartner = new Person(),
                                           r => _malePartner = r as Person);
        case "Female":
          return new SerializableReference(nodeName,
                                           t => _femalePartner = new Person(),
                                           r => _femalePartner = r as Person);
      }
      return base.CreateFor(nodeName);
    }
  }
}
