/*
 * Reports an error when a person's death is dated before their birth. It asserts the birth event
 * against the death event with "later than", reversing the roles in the name: a birth dated after
 * the death is the violation. The message takes no counter object.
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
	/// Prüft ob der Todeszeitpunkt vor der Geburt liegt.
	/// </summary>
	public class DeathBeforeBirth : NotLaterThanAssertion<IPerson>
	{
		public DeathBeforeBirth()
			: base(Assertions.DeathBeforeBirth,
				ResourceManager.GetLabel("erzeugt_0_wenn_zur_person_die_geburt_vor_dem_tod_definiert_wurde"),
				ResourceManager.GetLabel("_0_war_bei_1_bereits_tot"),
				Severity.Error, GetBirthEvent, GetDeathEvent)
		{
		}

		/// <summary>
		/// Wraps the single birth event in an array because the base class expects a sequence. If
		/// no birth event exists, the array holds null, and PersonEvent.CanCompare decides whether
		/// that pair is compared at all.
		/// </summary>
		private static IEnumerable<IPersonEvent> GetBirthEvent(IPerson person)
		{
			return new IPersonEvent[] { PersonEventManagement.EventOfType(person, EventType.Birth) };
		}

		private static IPersonEvent GetDeathEvent(IPerson person)
		{
			return PersonEventManagement.EventOfType(person, EventType.Death);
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
