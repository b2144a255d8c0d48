/*
 * Reports an error when a person's child is born before the person's own birth. Every BirthOfChild
 * event is compared with the birth event by "earlier than", and no tolerance applies, so any
 * comparable earlier date counts. The message names the other person of the earliest BirthOfChild
 * event.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.assertions;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.assertions.person
{
	public class BirthOfChildBeforeBirth : NotEarlierThanAssertion<IPerson>
	{
		public BirthOfChildBeforeBirth()
			: base(Assertions.BirthOfChildBeforeBirth,
			ResourceManager.GetLabel("erzeugt_0_wenn_eine_person_vor_ihrer_eigenen_geburt_ein_kind_bekommt"),
			ResourceManager.GetLabel("_0_war_bei_geburt_des_kindes_1_selbst_noch_nicht_geboren"),
			Severity.Error, GetBithOfChildEvents, GetBirthEvent)
		{
		}

		private static IPersonEvent GetBirthEvent(IPerson person)
		{
			return PersonEventManagement.EventOfType(person, EventType.Birth);
		}

		private static IEnumerable<IPersonEvent> GetBithOfChildEvents(IPerson person)
		{
			return person.EventsOfType(EventType.BirthOfChild);
		}

		protected override bool HasCounterObject
		{
			get { return true; }
		}

		protected override IPerson CounterObject(IPerson person)
		{
			// Taken from all BirthOfChild events, not only violating ones.
			var earliestChildBirth = PersonEventHelper.Earliest(GetBithOfChildEvents(person));
			// With no event found, the base class turns this null into an empty counter
			// description in the message.
			if (earliestChildBirth == null)
			{
				return null;
			}
			string remark;
			return earliestChildBirth.OtherPerson(person, out remark);
		}
	}
}
