/*
 * Stores one partner of a person together with the event time of the partnership, a flag marking
 * the entry as implicit and an active/deactivated flag. The public constructor reads both flags
 * from PartnerContext. Update decides whether a later event time replaces the stored one. The date
 * is kept either as a DateTime or as a technical string, and Date rebuilds an EventTime from
 * whichever is set. Attributes, Nodes and CreateFor expose the fields and the partner reference to
 * the serializer base class.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.partner
{
	public class PartnerInformation : SerializableObject
	{
		private IPerson _partner;
		private DateTime? _date;
		private string _technicalDate;
		private bool _implicit;
		private bool _deactivated;

		/// <summary>
		/// The implicit and divorced flags come from the PartnerContext current at construction, so
		/// the object must be created inside the intended context.
		/// </summary>
		public PartnerInformation(IPerson partner, IEventTime eventTime)
		{
			_partner = partner;
			eventTime.Copy(out _date, out _technicalDate);
			_implicit = PartnerContext.IsImplicit();
			_deactivated = PartnerContext.IsDivorced();
		}

		/// <summary>
		/// Leaves every field at its default. The setters in Attributes and CreateFor fill them in
		/// afterwards.
		/// </summary>
		internal PartnerInformation()
		{}

		public bool Update(IEventTime eventTime)
		{
			// The stored time is kept when the new one has a value, is not later than the stored
			// date, and is either earlier or less precise than the stored date. In every other
			// case, and whenever the entry was implicit and the current context is explicit,
			// update is true.
			bool update = !(eventTime.HasValue && !eventTime.LaterThan(Date) && (eventTime.EarlierThan(Date) || Date.MorePreciseThan(eventTime))) || (_implicit && !PartnerContext.IsImplicit());
			// In an implicit context, the method can return true without copying the new time. The
			// _implicit field is not changed by Update.
			if (update && !PartnerContext.IsImplicit())
				eventTime.Copy(out _date, out _technicalDate);
			return update;
		}

		public IPerson Partner
		{
			get { return _partner; }
		}

		public bool IsActive
		{
			get { return !_deactivated; }
		}

		public void Activate()
		{
			_deactivated = false;
		}

		public void Deactivate()
		{
			_deactivated = true;
		}

		public IEventTime Date
		{
			// Builds a new EventTime on every read. If _date is null, the technical string is used
			// instead.
			get { return _date.HasValue ? (IEventTime) new EventTime(_date) : new EventTime(_technicalDate); }
		}

		// ISerializabel
		public override ObjectVersion Version
		{
			get { return new ObjectVersion("1.0.0"); }
		}

		public override IEnumerable<IAttribute> Attributes
		{
			get
			{
				// Each attribute gets a setter lambda that writes the value back into its field.
				yield return new BoolAttribute("implicit", true, _implicit, b => _implicit = b);
				yield return new BoolAttribute("deactivated", true, _deactivated, b => _deactivated = b);
				yield return new DateTimeAttribute("date", true, _date, d => _date = d);
				yield return new StringAttribute("technicalDate", true, _technicalDate, s => _technicalDate = s);
			}
		}

		public override IEnumerable<ISerializable> Nodes
		{
			get { yield return new SerializableReference("Partner", _partner); }
		}

		public override ISerializable CreateFor(string nodeName)
		{
			switch (nodeName)
			{
				case "Partner":
					// The first lambda puts a new Person in place. The second replaces it with the
					// resolved reference, and the as-cast leaves null if that reference is not an
					// IPerson.
					return new SerializableReference(nodeName, t => _partner = new Person(), r => _partner = r as IPerson);
			}
			// Any node name other than "Partner" throws.
			throw new ArgumentException(String.Format("nodeName=<{0}> unknown for {1}", nodeName, GetType().Name));
		}
	}
}
