/*
 * Lists the plausibility rules by the names the settings use and maps each one to the rules
 * engine's name for it. The enum value, cast to int, is the dictionary key. The dictionary has
 * exactly one entry per enum member.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.rules;

namespace com.mivenia.family.enumerations.ident
{
	/// <summary>
	/// The plausibility rules as the settings name them.
	/// </summary>
	public enum RuleIdent
	{
		/// <summary>
		/// No member has an explicit value, so the order fixes the numbers: Mindestalter_Ehe is 0
		/// and PersonEreignisOhneDatum is 14. Reordering or inserting members changes the keys of
		/// IdentMap.
		/// </summary>
		Mindestalter_Ehe,
		Mindestalter_Partnerschaft,
		Mindestalter_Eltern,
		HöchstAlterVater,
		HöchstAlterMutter,
		HöchstAlterLebendePerson,
		PersonOhneBeziehungen,
		PersonMaximaleAnzahlKinder,
		PersonMitBild,
		PersonGeschlechtAngegeben,
		PersonMitGeburtsdatum,
		TotePersonMitSterbedatum,
		AltersDifferenzZwischenGeschwistern,
		PersonDatumInZukunft,
		PersonEreignisOhneDatum
	}

	/// <summary>
	/// Maps each RuleIdent (as int) to the name the rules engine knows the rule by.
	/// </summary>
	public static class IdentMap
	{
		/// <summary>
		/// The keys are ints, not RuleIdent values. Reading a number with no entry through the
		/// indexer throws KeyNotFoundException, so a new enum member needs an entry here.
		/// </summary>
		public static readonly IDictionary<int, string> DictionaryIdent2BusinessRuleName = new Dictionary<int, string>
		{
			{ (int)RuleIdent.Mindestalter_Ehe, Rules.MinimumAgeMarriage },
			{ (int)RuleIdent.Mindestalter_Partnerschaft, Rules.MinimumAgePartnership },
			{ (int)RuleIdent.Mindestalter_Eltern, Rules.MinimumAgeParentship },
			{ (int)RuleIdent.HöchstAlterVater, Rules.MaximumAgeFather },
			{ (int)RuleIdent.HöchstAlterMutter, Rules.MaximumAgeMother },
			{ (int)RuleIdent.HöchstAlterLebendePerson, Rules.MaximumAgePersonAlive },
			{ (int)RuleIdent.PersonOhneBeziehungen, Rules.PersonWithoutRelations },
			{ (int)RuleIdent.PersonMaximaleAnzahlKinder, Rules.MaximumNumberOfChildren },
			{ (int)RuleIdent.PersonMitBild, Rules.PersonWithoutImage },
			{ (int)RuleIdent.PersonGeschlechtAngegeben, Rules.PersonWithoutGender },
			{ (int)RuleIdent.PersonMitGeburtsdatum, Rules.PersonWithoutBirthday },
			{ (int)RuleIdent.TotePersonMitSterbedatum, Rules.PersonDeadWithoutDate },
			{ (int)RuleIdent.AltersDifferenzZwischenGeschwistern, Rules.MaximumAgeDeltaSiblings },
			{ (int)RuleIdent.PersonDatumInZukunft, Rules.EventDateInFuture },
			{ (int)RuleIdent.PersonEreignisOhneDatum, Rules.EventWithoutDate }
		};
	}
}
