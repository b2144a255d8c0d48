/*
 * Reports an error when an education event precedes the person's birth. GetEducationStarts
 * supplies the person's EducationDegree events, each compared with the birth event by "earlier
 * than", and the earliest offending one is described. No counter object is used.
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
	public class EducationNotEarlierThanBirth : NotEarlierThanAssertion<IPerson>
	{
		public EducationNotEarlierThanBirth() : base(Assertions.EducationEarlierThanBirth,
			ResourceManager.GetLabel("erzeugt_0_wenn_zur_person_ein_ausbildungsbeginn_vor_der_geburt_definiert_wurde"),
			ResourceManager.GetLabel("_0_war_bei_1_noch_nicht_geboren"),
			Severity.Error, GetEducationStarts, GetBirthEvent)
		{
		}

		private static IPersonEvent GetBirthEvent(IPerson person)
		{
			return PersonEventManagement.EventOfType(person, EventType.Birth);
		}

		private static IEnumerable<IPersonEvent> GetEducationStarts(IPerson person)
		{
			return person.EventsOfType(EventType.EducationDegree);
		}

		protected override bool HasCounterObject
		{
			get { return false; }
		}

		protected override IPerson CounterObject(IPerson thisObject)
		{
			return null;
		}
	}
}
