/*
 * Reports an error when a christening is dated before the person's birth. Every Christening event
 * is asserted against the single birth event with "earlier than", and the earliest offending
 * christening is described in the message. Since HasCounterObject is false, the message gets only
 * the person as {0} and the violation description as {1}.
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
	/// <summary>
	/// Prüft ob die Taufe vor der Geburt liegt.
	/// </summary>
	public class ChristeningBeforeBirth : NotEarlierThanAssertion<IPerson>
	{
		public ChristeningBeforeBirth()
			: base(Assertions.ChristeningBeforeBirth,
				ResourceManager.GetLabel("erzeugt_0_wenn_zur_person_die_taufe_vor_der_geburt_definiert_wurde"),
				ResourceManager.GetLabel("_0_war_bei_der_1_noch_nicht_geboren"),
				Severity.Error, GetChristeningEvent, GetBirthEvent)
		{
		}

		private static IEnumerable<IPersonEvent> GetChristeningEvent(IPerson person)
		{
			return person.EventsOfType(EventType.Christening);
		}

		private static IPersonEvent GetBirthEvent(IPerson person)
		{
			return PersonEventManagement.EventOfType(person, EventType.Birth);
		}

		protected override bool HasCounterObject
		{
			get { return false; }
		}

		/// <summary>
		/// Never read, because HasCounterObject is false.
		/// </summary>
		protected override IPerson CounterObject(IPerson thisObject)
		{
			return null;
		}
	}
}
