/*
 * Reports an error when one of a person's relationships points to a relative who has no
 * relationship role back toward that person. HasToAssert stores a description of the offending
 * relative in a field, and MessageFormat inserts it as the second format argument. The two calls
 * must therefore run in that order on the same instance.
 */
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.assertions.person
{
	/// <summary>
	/// Prüft, ob zu jeder Relation auch auf die RelationsPerson existiert.
	/// </summary>
	public class BackLinks : Assertion<IPerson>
	{
		private string _otherPersonDescr;

		private readonly Person.RelationEngine _relationEngine = new Person.RelationEngine();

		public BackLinks() : base(
			Assertions.BackLinks,
			ResourceManager.GetLabel("erzeugt_0_wenn_zur_person_eine_beziehung_ohne_rueckbeziehung_besteht"),
			ResourceManager.GetLabel("_0_hat_zu_1_keine_rueckbeziehung"))
		{

			Enabled = true;
			Severity = Severity.Error;
		}

		protected override bool HasToAssert(IPerson person)
		{
			foreach (var relation in ((IPersonData)person).Relationships)
			{
				var otherPerson = relation.Relative;
				// A null role from the relation engine, asked for the relative's role toward this
				// person, is taken to mean a missing back link.
				if (null == _relationEngine.Verwandtschaftsrolle(otherPerson, person))
				{
					_otherPersonDescr = ((IPersonData)person).Geschlecht == Gender.Unknown
											? ResourceManager.GetMessage("person_unbekannten_geschlechts_0_", otherPerson)
											: otherPerson.ToString();
					// Stops at the first relative without a back link, so only one relative is
					// named even when several lack one.
					return true;
				}
			}
			return false;
		}

		protected override string MessageFormat(string violationDescr, IPerson objectToAssert)
		{
			return string.Format(violationDescr, objectToAssert, _otherPersonDescr);
		}
	}
}
