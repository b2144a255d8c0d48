/*
 * Extension methods that test an IPerson's Geschlecht against one Gender value. The negated forms
 * are true for every other value, so IsNoMale also holds for Unknown.
 */
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.enums
{
	public static class GenderHelper
	{
		public static bool IsFemale(this IPerson person)
		{
			return person.Geschlecht == Gender.Female;
		}

		public static bool IsNoFemale(this IPerson person)
		{
			return person.Geschlecht != Gender.Female;
		}

		public static bool IsMale(this IPerson person)
		{
			return person.Geschlecht == Gender.Male;
		}

		public static bool IsNoMale(this IPerson person)
		{
			return person.Geschlecht != Gender.Male;
		}
	}
}
