/*
 * Marriage event built on PromiseOfPartnership. It exposes the male and female partners as Husband
 * and Wife and derives a default remark from their names.
 */
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.logging;

namespace com.mivenia.family.businessobjects.person.ereignis
{
	public class Marriage : PromiseOfPartnership
	{
		public Marriage(IEventTime startDate, string location, string remark) : base(startDate, location, remark)
		{
		}

		public Marriage(IEventTime startDate, string location) : this(startDate, location, string.Empty)
		{
		}

		public Marriage(Marriage opposite, string remark) : base(opposite, remark)
		{
		}

		public Marriage()
		{
		}

		public IPerson Husband
		{
			get { return MalePartner; }
			set { MalePartner = value; }
		}
		public IPerson Wife
		{
			get { return FemalePartner; }
			set { FemalePartner = value; }
		}

		public override EventType EventType
		{
			get { return EventType.Marriage; }
		}

		public override string Bemerkung
		{
			// A stored remark wins. Otherwise, with both spouses set, the remark is their names
			// joined by " oo ", and without them it is empty.
			get
			{
				if (!string.IsNullOrEmpty(base.Bemerkung))
					return base.Bemerkung;
			
				if (Husband!=null && Wife!=null)
					return Husband.Name + " oo " + Wife.Name;

				return string.Empty;
			}
			set { base.Bemerkung = value; }
		}

		public override IPersonEvent CreateOppositeEvent()
		{
			// The copy for the other spouse takes the stored remark, not the generated one, and
			// keeps both partner slots as they are.
			return new Marriage(this, base.Bemerkung){MalePartner = MalePartner, FemalePartner = FemalePartner};
		}
	}
}
