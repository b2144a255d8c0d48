/*
 * Reports an error when a person's child is born after the person's own death. Each BirthOfChild
 * event is compared with the death event by "later than", and Tolerate exempts some of these cases
 * for male persons. The message names the other person of the latest BirthOfChild event as the
 * counter object.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.assertions;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.assertions.person
{
	public class BirthOfChildAfterDeath : NotLaterThanAssertion<IPerson>
	{
		public BirthOfChildAfterDeath()
			: base(Assertions.BirthOfChildAfterDeath,
			ResourceManager.GetLabel("erzeugt_0_wenn_eine_person_nach_ihrem_eigenen_tod_ein_kind_bekommt"),
			ResourceManager.GetLabel("_0_war_bei_geburt_des_kindes_1_selbst_bereits_tot"),
			Severity.Error, GetBithOfChildEvents, GetDeathEvent)
		{
		}

		private static IPersonEvent GetDeathEvent(IPerson person)
		{
			return PersonEventManagement.EventOfType(person, EventType.Death);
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
			// Chosen from all BirthOfChild events, independent of which event HasToAssert marked
			// as violating; with no event found, the base class writes an empty counter
			// description.
			var childBirth = PersonEventHelper.Latest(GetBithOfChildEvents(person));
			if(childBirth == null)
			{
				return null;
			}
			// The remark returned by OtherPerson is not used in the message.
			string remark;
			return childBirth.OtherPerson(person, out remark);
		}

		/// <summary>
		/// prüfung ob Ereignisse usnw in einem dekretierten Maß zueinander passen
		/// </summary>
		/// <param name="objectToAssert">Personenobjekt</param>
		/// <param name="birthOfChild">Geburt eines Kindes</param>
		/// <param name="death">Todesereignis der Person</param>
		/// <returns></returns>
		protected override bool Tolerate(IPerson person,
										  IPersonEvent birthOfChild,
										  IPersonEvent death)
		{
			// The base class calls this only after CompareEvents has found the birth later than
			// the death. Example: death on 1 January, child born on 1 June of the same year gives
			// about 151 days, which is under 300 and tolerated; a birth 365 days after the death
			// is reported.
			if (((IPersonData)person).Geschlecht == Gender.Male)
			{
				//männliche Personen können noch bis zu 300 Tage nach ihrem Tod ein Kind bekommen
				var daysBetween = PersonEventHelper.MinimumDaysBetween(birthOfChild, death);
				// An unknown day distance (null) is also tolerated.
				if (daysBetween == null || daysBetween < 300)
				{
					return true;
				}
			}
			// Persons whose Geschlecht is not Gender.Male are never tolerated here.
			return false;
		}
	}
}
