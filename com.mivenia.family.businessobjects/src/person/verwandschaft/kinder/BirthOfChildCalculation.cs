/*
 * Keeps parents' birth-of-child events in step with child relationships and birthdays by
 * forwarding to PersonEventManagement.
 */
using System;
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.verwandschaft.kinder
{
	internal static class BirthOfChildCalculation
	{
		public static void RelationshipAdded(IPerson person, Relationship relationship)
		{
			// The Kind check matches both the full-child and the step-child instance, so the event
			// is added for step children too.
			if (relationship.Role is Kind)
				OnChildAdded(person, relationship.Relative);
		}

		public static void RelationshipRemoving(IPerson person, Relationship relationship)
		{
			if (relationship.Role is Kind)
				OnChildRemoving(person, relationship.Relative);
		}

		public static void BirthdayDefined(DateTime birthday, Person person)
		{
			// In contrast to the relationship path, this only visits parents whose role is
			// consanguine, so step parents are skipped here.
			foreach (var parent in person.Eltern.Where(rel => rel.Role.Consanguine).Select(rel => rel.Relative))
				PersonEventManagement.AddBirthOfChild(parent, person);
		}

		public static void BirthdayRemoved(DateTime birthday, Person person)
		{
			foreach (var parent in person.Eltern.Where(rel => rel.Role.Consanguine).Select(rel => rel.Relative))
				PersonEventManagement.RemoveBirthOfChild(parent, person);
		}

		private static void OnChildAdded(IPerson parent, IPerson child)
		{
			PersonEventManagement.AddBirthOfChild(parent, child);
		}

		private static void OnChildRemoving(IPerson parent, Person child)
		{
			PersonEventManagement.RemoveBirthOfChild(parent, child);
		}
	}
}
