/*
 * Partnership event linking two Person objects and kept on both sides. CreateOppositeEvent builds
 * the mirrored event with the partners swapped. LookupOppositeEvent finds that event on the other
 * person by type and time. The After* hooks keep the partner link between the two persons in step
 * with adding, updating and removing events. Both partners are serialized as references rather
 * than attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing.descriptions;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.ereignis
{
	public class Partnership : PersonEvent
	{
		private Person		_partnerA;
		private Person		_partnerB;

		public Partnership(IPerson partnerA, IPerson partnerB, IEventTime startDate):this(partnerA, partnerB, startDate, string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// The as casts turn any IPerson that is not a Person into null, so a partner slot can end
		/// up empty.
		/// </summary>
		public Partnership(IPerson partnerA, IPerson partnerB, IEventTime startDate, string location, string remark) : base(startDate, location, remark)
		{
			_partnerA = partnerA as Person;
			_partnerB = partnerB as Person;
		}

		public Partnership(IPerson partnerA, IPerson partnerB, Partnership opposite, string remark) : base(opposite, remark)
		{
			_partnerA = partnerA as Person;
			_partnerB = partnerB as Person;
		}

		public Partnership()
		{
		}

		public Person PartnerA
		{
			get { return _partnerA; }
		}

		public Person PartnerB
		{
			get { return _partnerB; }
		}

		public override string Bemerkung
		{
			get
			{
				if (!string.IsNullOrEmpty(base.Bemerkung))
					return base.Bemerkung;

				// Without a stored remark, the text names both partners through their string form,
				// and a null partner adds nothing.
				return "Partnerschaft zwischen " + PartnerA +
				       " und " + PartnerB;
			}
			set { base.Bemerkung = value; }
		}

		public override EventType EventType
		{
			get { return EventType.Partnership; }
		}

		/// <summary>
		/// Any ego other than PartnerA, including one outside this partnership, gets PartnerA back.
		/// The role text comes from PartnerDescription, using the other person's gender.
		/// </summary>
		public override IPerson OtherPerson(IPerson ego, out string role)
		{
			var otherPerson = ego == PartnerA ? PartnerB : PartnerA;
			role = otherPerson == null ? string.Empty : new PartnerDescription(otherPerson.Geschlecht == enums.Gender.Male, false).Describe();
			return otherPerson;
		}

		public override bool LookupOppositeEvent(IPerson ego, IEventTime date, out IPerson otherPerson, out IPersonEvent otherEvent)
		{
			otherPerson = OtherPerson(ego, out _);
			// Matches the other person's events by equal EventType and equal time, using this
			// event's own time when date is null. The first match is taken.
			otherEvent = otherPerson == null ? null : (from pe in otherPerson.PersonEvents where pe.EventType == EventType && pe.EventTime.CompareTo(date ?? EventTime) == 0 select pe).FirstOrDefault();
			return otherPerson != null && otherEvent != null;
		}

		public override IPersonEvent CreateOppositeEvent()
		{
			return new Partnership(PartnerB, PartnerA, this, base.Bemerkung);
		}

		public override bool AfterAdd(IPerson ego)
		{
			if (PartnerA != null && PartnerB != null)
			{
				PartnerA.AddPartner(PartnerB, EventTime);
			}

			return true;
		}

		public override bool AfterUpdate(IPerson ego, IEventTime fromDate)
		{
			return PartnerB == null || ego.UpdatePartnerInfo(PartnerB, EventTime);
		}

		public override bool AfterRemove(IPerson ego)
		{
			// The link between the two persons is dropped only when ego has no Partnership or
			// PromiseOfPartnership left whose other person is this same partner.
			if (HasRemainingPartnerEvent(ego, ego == PartnerA ? PartnerB : PartnerA))
				return true;

			return PartnerA == null || PartnerB == null || PartnerA.RemovePartner(PartnerB);
		}

		internal static bool HasRemainingPartnerEvent(IPerson ego, IPerson partner)
		{
			return ego.PersonEvents.Any(personEvent =>
				personEvent is Partnership || personEvent is PromiseOfPartnership ?
				personEvent.OtherPerson(ego, out _) == partner :
				false
			);
		}

		public override IEnumerable<ISerializable> Nodes
		{
			get
			{
				foreach (ISerializable node in base.Nodes)
				{
					yield return node;
				}

				yield return new SerializableReference("PartnerA", _partnerA);
				yield return new SerializableReference("PartnerB", _partnerB);
			}
		}
		
		/// <summary>
		/// While reading, the first delegate creates a fresh Person and stores it in the field. The
		/// second delegate replaces it with the resolved object, or null if that is not a Person.
		/// </summary>
		public override ISerializable CreateFor(string nodeName)
		{
			switch (nodeName)
			{
				case "PartnerA":
					return new SerializableReference(nodeName, delegate(string t) { return (_partnerA = new Person()); },
												 delegate(ISerializable r) { _partnerA = r as Person; });
				case "PartnerB":
					return new SerializableReference(nodeName, delegate(string t) { return (_partnerB = new Person()); },
												 delegate(ISerializable r) { _partnerB = r as Person; });
				default:
					return base.CreateFor(nodeName);
			}
		}
	}
}
