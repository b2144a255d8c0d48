/*
 * Holds application, licence and plausibility-rule settings in one object and moves them between
 * an ISettings instance and a rules engine. TransferToDto copies an ISettings into this object,
 * the properties can then be read and changed, and TransferFromDto copies them back. Both
 * directions use the same PropertyTransporter<ISettings>, with source and target swapped.
 * ApplyToRulesEngine reads only the rule properties and writes them into IRulesEngine<IPerson> one
 * rule at a time. The Touched flag is separate state that only Touch sets; no property setter
 * changes it.
 */
using System.Linq;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.validation.attributes;
using com.mivenia.family.enumerations;
using com.mivenia.family.interfaces;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.validation;
using com.mivenia.family.enumerations.ident;

namespace com.mivenia.family.dto
{
	/// <summary>
	/// Holds the user's settings as a flat set of properties so they can be copied to and from
	/// ISettings by matching property names. Each plausibility rule is kept as up to three
	/// properties: Enabled, Value (only where the rule has a numeric limit) and Severity.
	/// </summary>
	public class SettingsDto : ISettings, ITechnicalService, IApplicationService
	{
		/// <summary>
		/// Stored as given; no format or length check is made, and it stays null until assigned or
		/// copied in.
		/// </summary>
		public string IsoCode
		{
			get 
			{
				return _isoCode;
			}
			set
			{
				_isoCode = value;
			}
		}

		/// <summary>
		/// The licensee name, key, verification code and email properties all store plain strings
		/// with no validation or trimming, and each is null until set.
		/// </summary>
		public string LizenznehmerVorname
		{
			get
			{
				return _licenceeFirstName;
			}
			set
			{
				_licenceeFirstName = value;
			}
		}

		public string LizenznehmerName
		{
			get
			{
				return _licenceeLastName;
			}
			set
			{
				_licenceeLastName = value;
			}
		}

		/// <summary>
		/// Returned exactly as stored; this object neither checks nor transforms the key.
		/// </summary>
		public string LizenznehmerKey
		{
			get
			{
				return _licenceeKey;
			}
			set
			{
				_licenceeKey = value;
			}
		}

		public string LizenznehmerEmailverificationCode
		{
			get
			{
				return _licenceeEmailVerificationCode;
			}
			set
			{
				_licenceeEmailVerificationCode = value;
			}
		}

		/// <summary>
		/// A plain flag that defaults to false; nothing in this class acts on it.
		/// </summary>
		public bool UseOutlookAsMailserver
		{
			get
			{
				return _useOutlookAsMailserver;
			}
			set
			{
				_useOutlookAsMailserver = value;
			}
		}

		/// <summary>
		/// Only a stored value; setting it does not change the tracing this class itself does
		/// through LogManager.
		/// </summary>
		public bool TracingEnabled
		{
			get
			{
				return _tracingEnabled;
			}
			set
			{
				_tracingEnabled = value;
			}
		}

		/// <summary>
		/// A free-form string rather than an enum, so any text, including null or empty, is
		/// accepted.
		/// </summary>
		public string UserMode
		{
			get
			{
				return _userMode;
			}
			set
			{
				_userMode = value;
			}
		}

		/// <summary>
		/// The property name differs from its backing field name. The transporter matches
		/// properties, so renaming the property would change what gets copied, while renaming the
		/// field would not.
		/// </summary>
		public string BirthName
		{
			get
			{
				return _geburtsnachname;
			}
			set
			{
				_geburtsnachname = value;
			}

		}

		/// <summary>
		/// The settings dialog rejects a path whose folder does not exist.
		/// </summary>
		[DirectoryMustExist]
		public string MiveniaPath
		{
			get
			{
				return _miveniaPath;
			}
			// The setter stores the path unchecked. The directory check from the attribute happens
			// only where the validation framework evaluates it.
			set 
			{
				_miveniaPath = value;
			}
		}

		/// <summary>
		/// Stored as given; null until assigned or copied in.
		/// </summary>
		public string MiveniaUser
		{
			get
			{
				return _miveniaUser;
			}
			set
			{
				_miveniaUser = value;
			}
		}

		/// <summary>
		/// Kept in memory as given; this object does nothing else with it.
		/// </summary>
		public string MiveniaPassword
		{
			get
			{
				return _miveniaPassword;
			}
			set
			{
				_miveniaPassword = value;
			}
		}

		public string LizenznehmerEmail
		{
			get
			{
				return _licenceeEmail;
			}
			set
			{
				_licenceeEmail = value;
			}
		}

		/// <summary>
		/// Backed by a field with a different name; only the property name is visible to the
		/// transporter.
		/// </summary>
		public string NameMachineDefaultCountry
		{
			get
			{
				return _defaultCountry;
			}
			set
			{
				_defaultCountry = value;
			}
		}

		/// <summary>
		/// Plain integer with no range check here; callers must supply a sensible value.
		/// </summary>
		public int NameMachineDefaultFrequency
		{
			get
			{
				return _defaultFrequency;
			}
			set
			{
				_defaultFrequency = value;
			}
		}

		/// <summary>
		/// No bound is enforced here; zero or negative values pass through unchanged.
		/// </summary>
		public int MaxStepcountDialogHistory
		{
			get
			{
				return _maxStepCountDialogHistory;
			}
			set
			{
				_maxStepCountDialogHistory = value;
			}
		}

		/// <summary>
		/// Like the dialog history limit, this value has no bound, so zero or negative values are
		/// kept as they are.
		/// </summary>
		public int MaxStepcountPersonHistory
		{
			get
			{
				return _maxStepCountPersonHistory;
			}
			set
			{
				_maxStepCountPersonHistory = value;
			}
		}

		/// <summary>
		/// Unchecked limit; whatever is stored is handed on as is.
		/// </summary>
		public int MaxCountRecentFiles
		{
			get
			{
				return _maxCountRecentFiles;
			}
			set
			{
				_maxCountRecentFiles = value;
			}
		}

		/// <summary>
		/// Kept as a plain string; whether it names an existing image is not checked here.
		/// </summary>
		public string PresetPortraitImageSource
		{
			get
			{
				return _presetPortraitImageSource;
			}
			set
			{
				_presetPortraitImageSource = value;
			}
		}

		/// <summary>
		/// These two auto-properties have no explicit field and start as null. Like every setter
		/// here, assigning them does not call Touch.
		/// </summary>
		public string RemarkDetailsShownWhenClicked { get; set; }

		public string NodeAppearance { get; set; }
		/// <summary>
		/// Copies this object's ISettings properties onto the target; the count returned by the
		/// transporter is only logged.
		/// </summary>
		public void TransferFromDto(ref ISettings settings)
		{
			// This object is the source and the given settings the target. The returned number is
			// the count of properties the transporter reports as copied.
			int numberOfTransferredProperties = new PropertyTransporter<ISettings>(this, settings).Transport();
			// A count of zero is logged like any other and the method returns normally, so a
			// transfer that copied nothing only shows up in the log.
			_log.Info("Transferred Settings properties to target: " + numberOfTransferredProperties.ToString() + " properties");
		}
		
		/// <summary>
		/// Reverse of TransferFromDto: fills this object from the given settings, so the dialog
		/// edits a copy until transferred back.
		/// </summary>
		public void TransferToDto(ISettings settings)
		{
			// The argument order is swapped compared with TransferFromDto. Any value set on this
			// object beforehand is overwritten for each property the transporter copies.
			int numberOfTransferredProperties = new PropertyTransporter<ISettings>(settings, this).Transport();
			_log.Info("Transferred Settings properties from source: " + numberOfTransferredProperties.ToString() + " properties");
		}

		/// <summary>
		/// Pushes every plausibility check's enabled flag, limit and severity into the engine. Each
		/// rule name is looked up through the ident map, so a rule missing from the map or engine
		/// fails here before later rules are set.
		/// </summary>
		public void ApplyToRulesEngine(IRulesEngine<IPerson> rulesEngine)
		{
			// If a lookup throws partway through, rules handled before it keep their new values,
			// so the engine can be left partly updated.
			using (LogManager.GetTracer(_log))
			{
				// Setting order within a rule is enabled, limit, severity; rules without a numeric
				// limit only get enabled and severity.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.AltersDifferenzZwischenGeschwistern]).Enabled = RuleNameAltersDifferenzZwischenGeschwisternEnabled;
				// SetIntLimit receives the stored int unchanged. On an object never filled, the
				// fields default to 0, so the engine is given a limit of 0.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.AltersDifferenzZwischenGeschwistern]).SetIntLimit(RuleNameAltersDifferenzZwischenGeschwisternValue);
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.AltersDifferenzZwischenGeschwistern]).Severity = RuleNameAltersDifferenzZwischenGeschwisternSeverity;

				// The enum member is spelled with an umlaut while the property uses oe; only this
				// line connects the two, so renaming either one means updating it.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.HöchstAlterLebendePerson]).Enabled = RuleNameHoechstAlterLebendePersonEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.HöchstAlterLebendePerson]).SetIntLimit(RuleNameHoechstAlterLebendePersonValue);
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.HöchstAlterLebendePerson]).Severity = RuleNameHoechstAlterLebendePersonSeverity;

				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.HöchstAlterMutter]).Enabled = RuleNameHoechstAlterMutterEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.HöchstAlterMutter]).SetIntLimit(RuleNameHoechstAlterMutterValue);
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.HöchstAlterMutter]).Severity = RuleNameHoechstAlterMutterSeverity;

				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.HöchstAlterVater]).Enabled = RuleNameHoechstAlterVaterEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.HöchstAlterVater]).SetIntLimit(RuleNameHoechstAlterVaterValue);
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.HöchstAlterVater]).Severity = RuleNameHoechstAlterVaterSeverity;

				// The enum member has an underscore and the property does not; the pairing exists
				// only by hand in this method.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.Mindestalter_Ehe]).Enabled = RuleNameMindestalterEheEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.Mindestalter_Ehe]).SetIntLimit(RuleNameMindestalterEheValue);
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.Mindestalter_Ehe]).Severity = RuleNameMindestalterEheSeverity;

				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.Mindestalter_Partnerschaft]).Enabled = RuleNameMindestalterPartnerschaftEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.Mindestalter_Partnerschaft]).SetIntLimit(RuleNameMindestalterPartnerschaftValue);
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.Mindestalter_Partnerschaft]).Severity = RuleNameMindestalterPartnerschaftSeverity;

				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.Mindestalter_Eltern]).Enabled = RuleNameMindestalterElternEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.Mindestalter_Eltern]).SetIntLimit(RuleNameMindestalterElternValue);
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.Mindestalter_Eltern]).Severity = RuleNameMindestalterElternSeverity;

				// Date-in-future has no limit value in this object, so only its flag and severity
				// are applied.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonDatumInZukunft]).Enabled = RuleNamePersonDatumInZukunftEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonDatumInZukunft]).Severity = RuleNamePersonDatumInZukunftSeverity;

				// The rules applied without a limit are EreignisOhneDatum, GeschlechtAngegeben,
				// MitBild, MitGeburtsdatum and TotePersonMitSterbedatum. MaximaleAnzahlKinder and
				// OhneBeziehungen, which come between them, do get one.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonEreignisOhneDatum]).Enabled = RuleNamePersonEreignisOhneDatumEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonEreignisOhneDatum]).Severity = RuleNamePersonEreignisOhneDatumSeverity;

				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonGeschlechtAngegeben]).Enabled = RuleNamePersonGeschlechtAngegebenEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonGeschlechtAngegeben]).Severity = RuleNamePersonGeschlechtAngegebenSeverity;

				// The stored count goes straight through. For example, a value of 12 reaches
				// SetIntLimit as 12, and negative numbers are not rejected.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonMaximaleAnzahlKinder]).Enabled = RuleNamePersonMaximaleAnzahlKinderEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonMaximaleAnzahlKinder]).SetIntLimit(RuleNamePersonMaximaleAnzahlKinderValue);
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonMaximaleAnzahlKinder]).Severity = RuleNamePersonMaximaleAnzahlKinderSeverity;

				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonMitBild]).Enabled = RuleNamePersonMitBildEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonMitBild]).Severity = RuleNamePersonMitBildSeverity;

				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonMitGeburtsdatum]).Enabled = RuleNamePersonMitGeburtsdatumEnabled;
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonMitGeburtsdatum]).Severity = RuleNamePersonMitGeburtsdatumSeverity;

				// This rule takes an integer limit even though the name describes an absence of
				// relations; the value is passed through unchanged.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonOhneBeziehungen]).Enabled = RuleNamePersonOhneBeziehungenEnabled;
				// The value is read from a field whose name stem is cased differently from the
				// enabled and severity fields, but the property hides that.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonOhneBeziehungen]).SetIntLimit(RuleNamePersonOhneBeziehungenValue);
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.PersonOhneBeziehungen]).Severity = RuleNamePersonOhneBeziehungenSeverity;


				// The last rule applied; rules not listed here keep whatever the engine already
				// holds.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.TotePersonMitSterbedatum]).Enabled = RuleNameTotePersonMitSterbedatumEnabled;
				// This rule is applied last, so if an earlier lookup fails, its flag and severity
				// are left unchanged in the engine.
				rulesEngine.Rule(IdentMap.DictionaryIdent2BusinessRuleName[(int)RuleIdent.TotePersonMitSterbedatum]).Severity = RuleNameTotePersonMitSterbedatumSeverity;

			}
		}

		/// <summary>
		/// A rule's Enabled, Value and Severity properties share one name stem. Adding a rule takes
		/// these properties, their backing fields and matching lines in ApplyToRulesEngine.
		/// </summary>
		public bool RuleNameMindestalterEheEnabled
		{
			get
			{
				return _ruleNameMindestalterEhe_enabled;
			}
			set
			{
				_ruleNameMindestalterEhe_enabled = value;
			}
		}

		/// <summary>
		/// There is no range check, so zero or negative values reach SetIntLimit unchanged.
		/// </summary>
		public int RuleNameMindestalterEheValue
		{
			get
			{
				return _ruleNameMindestalterEhe_value;
			}
			set
			{
				_ruleNameMindestalterEhe_value = value;
			}
		}

		/// <summary>
		/// Until assigned, this holds the Severity enum's zero value, because the field has no
		/// initializer.
		/// </summary>
		public Severity RuleNameMindestalterEheSeverity
		{
			get
			{
				return _ruleNameMindestalterEhe_severity;
			}
			set
			{
				_ruleNameMindestalterEhe_severity = value;
			}
		}

		/// <summary>
		/// Same triplet pattern as the marriage rule; the engine receives all three values.
		/// </summary>
		public bool RuleNameMindestalterPartnerschaftEnabled
		{
			get
			{
				return _ruleNameMindestalterPartnerschaft_enabled;
			}
			set
			{
				_ruleNameMindestalterPartnerschaft_enabled = value;
			}
		}

		public int RuleNameMindestalterPartnerschaftValue
		{
			get
			{
				return _ruleNameMindestalterPartnerschaft_value;
			}
			set
			{
				_ruleNameMindestalterPartnerschaft_value = value;
			}
		}

		public Severity RuleNameMindestalterPartnerschaftSeverity
		{
			get
			{
				return _ruleNameMindestalterPartnerschaft_severity;
			}
			set
			{
				_ruleNameMindestalterPartnerschaft_severity = value;
			}
		}

		/// <summary>
		/// The Eltern rule keeps the full triplet, and ApplyToRulesEngine passes all three values
		/// to the engine in order.
		/// </summary>
		public bool RuleNameMindestalterElternEnabled
		{
			get
			{
				return _ruleNameMindestalterEltern_enabled;
			}
			set
			{
				_ruleNameMindestalterEltern_enabled = value;
			}
		}

		public int RuleNameMindestalterElternValue
		{
			get
			{
				return _ruleNameMindestalterEltern_value;
			}
			set
			{
				_ruleNameMindestalterEltern_value = value;
			}
		}

		public Severity RuleNameMindestalterElternSeverity
		{
			get
			{
				return _ruleNameMindestalterEltern_severity;
			}
			set
			{
				_ruleNameMindestalterEltern_severity = value;
			}
		}

		/// <summary>
		/// The father and mother limits are separate properties and separate engine rules; changing
		/// one leaves the other unchanged.
		/// </summary>
		public bool RuleNameHoechstAlterVaterEnabled
		{
			get
			{
				return _ruleNameHoechstAlterVater_enabled;
			}
			set
			{
				_ruleNameHoechstAlterVater_enabled = value;
			}
		}

		public int RuleNameHoechstAlterVaterValue
		{
			get
			{
				return _ruleNameHoechstAlterVater_value;
			}
			set
			{
				_ruleNameHoechstAlterVater_value = value;
			}
		}

		public Severity RuleNameHoechstAlterVaterSeverity
		{
			get
			{
				return _ruleNameHoechstAlterVater_severity;
			}
			set
			{
				_ruleNameHoechstAlterVater_severity = value;
			}
		}
		
		/// <summary>
		/// Defaults to false, like every rule flag here, so an unfilled object disables this rule
		/// when applied.
		/// </summary>
		public bool RuleNameHoechstAlterMutterEnabled
		{
			get
			{
				return _ruleNameHoechstAlterMutter_enabled;
			}
			set
			{
				_ruleNameHoechstAlterMutter_enabled = value;
			}
		}

		public int RuleNameHoechstAlterMutterValue
		{
			get
			{
				return _ruleNameHoechstAlterMutter_value;
			}
			set
			{
				_ruleNameHoechstAlterMutter_value = value;
			}
		}

		public Severity RuleNameHoechstAlterMutterSeverity
		{
			get
			{
				return _ruleNameHoechstAlterMutter_severity;
			}
			set
			{
				_ruleNameHoechstAlterMutter_severity = value;
			}
		}

		/// <summary>
		/// Applied second in ApplyToRulesEngine, right after the sibling age difference rule.
		/// </summary>
		public bool RuleNameHoechstAlterLebendePersonEnabled
		{
			get
			{
				return _ruleNameHoechstAlterLebendePerson_enabled;
			}
			set
			{
				_ruleNameHoechstAlterLebendePerson_enabled = value;
			}
		}

		public int RuleNameHoechstAlterLebendePersonValue
		{
			get
			{
				return _ruleNameHoechstAlterLebendePerson_value;
			}
			set
			{
				_ruleNameHoechstAlterLebendePerson_value = value;
			}
		}

		public Severity RuleNameHoechstAlterLebendePersonSeverity
		{
			get
			{
				return _ruleNameHoechstAlterLebendePerson_severity;
			}
			set
			{
				_ruleNameHoechstAlterLebendePerson_severity = value;
			}
		}

		/// <summary>
		/// Field name casing differs between the enabled, value and severity fields of this rule;
		/// the properties hide that, and property names are what the transporter matches.
		/// </summary>
		public bool RuleNamePersonOhneBeziehungenEnabled
		{
			get
			{
				return _RuleNamePersonOhneBeziehungen_enabled;
			}
			set
			{
				_RuleNamePersonOhneBeziehungen_enabled = value;
			}
		}

		/// <summary>
		/// The value field uses a lower-case stem while the enabled and severity fields use an
		/// upper-case one. They are three separate fields, so each setter writes only its own.
		/// </summary>
		public int RuleNamePersonOhneBeziehungenValue
		{
			get
			{
				return _ruleNamePersonOhneBeziehungen_value;
			}
			set
			{
				_ruleNamePersonOhneBeziehungen_value = value;
			}
		}

		public Severity RuleNamePersonOhneBeziehungenSeverity
		{
			get
			{
				return _RuleNamePersonOhneBeziehungen_severity;
			}
			set
			{
				_RuleNamePersonOhneBeziehungen_severity = value;
			}
		}

		/// <summary>
		/// The enabled field is cased differently from the value and severity fields of the same
		/// rule; the properties keep one consistent stem.
		/// </summary>
		public bool RuleNamePersonMaximaleAnzahlKinderEnabled
		{
			get
			{
				return _RuleNamePersonMaximaleAnzahlKinder_enabled;
			}
			set
			{
				_RuleNamePersonMaximaleAnzahlKinder_enabled = value;
			}
		}

		public int RuleNamePersonMaximaleAnzahlKinderValue
		{
			get
			{
				return _ruleNamePersonMaximaleAnzahlKinder_value;
			}
			set
			{
				_ruleNamePersonMaximaleAnzahlKinder_value = value;
			}
		}

		public Severity RuleNamePersonMaximaleAnzahlKinderSeverity
		{
			get
			{
				return _ruleNamePersonMaximaleAnzahlKinder_severity;
			}
			set
			{
				_ruleNamePersonMaximaleAnzahlKinder_severity = value;
			}
		}

		/// <summary>
		/// This rule has no Value property, so ApplyToRulesEngine calls no SetIntLimit for it.
		/// </summary>
		public bool RuleNamePersonMitBildEnabled
		{
			get
			{
				return _RuleNamePersonMitBild_enabled;
			}
			set
			{
				_RuleNamePersonMitBild_enabled = value;
			}
		}

		public Severity RuleNamePersonMitBildSeverity
		{
			get
			{
				return _RuleNamePersonMitBild_severity;
			}
			set
			{
				_RuleNamePersonMitBild_severity = value;
			}
		}

		/// <summary>
		/// Only a flag and a severity are kept; the engine gets no limit for this rule.
		/// </summary>
		public bool RuleNamePersonGeschlechtAngegebenEnabled
		{
			get
			{
				return _RuleNamePersonGeschlechtAngegeben_enabled;
			}
			set
			{
				_RuleNamePersonGeschlechtAngegeben_enabled = value;
			}
		}

		public Severity RuleNamePersonGeschlechtAngegebenSeverity
		{
			get
			{
				return _RuleNamePersonGeschlechtAngegeben_severity;
			}
			set
			{
				_RuleNamePersonGeschlechtAngegeben_severity = value;
			}
		}

		/// <summary>
		/// As with the other presence checks, no limit exists, so the pair is the whole
		/// configuration.
		/// </summary>
		public bool RuleNamePersonMitGeburtsdatumEnabled
		{
			get
			{
				return _RuleNamePersonMitGeburtsdatum_enabled;
			}
			set
			{
				_RuleNamePersonMitGeburtsdatum_enabled = value;
			}
		}

		public Severity RuleNamePersonMitGeburtsdatumSeverity
		{
			get
			{
				return _RuleNamePersonMitGeburtsdatum_severity;
			}
			set
			{
				_RuleNamePersonMitGeburtsdatum_severity = value;
			}
		}

		/// <summary>
		/// Declared after several other rules, but its position here has no effect on the order in
		/// ApplyToRulesEngine, where it comes last.
		/// </summary>
		public bool RuleNameTotePersonMitSterbedatumEnabled
		{
			get
			{
				return _RuleNameTotePersonMitSterbedatum_enabled;
			}
			set
			{
				_RuleNameTotePersonMitSterbedatum_enabled = value;
			}
		}

		public Severity RuleNameTotePersonMitSterbedatumSeverity
		{
			get
			{
				return _RuleNameTotePersonMitSterbedatum_severity;
			}
			set
			{
				_RuleNameTotePersonMitSterbedatum_severity = value;
			}
		}

		/// <summary>
		/// Declared late in the class but applied first in ApplyToRulesEngine; property order has
		/// no effect on application order.
		/// </summary>
		public bool RuleNameAltersDifferenzZwischenGeschwisternEnabled
		{
			get
			{
				return _ruleNameAltersDifferenzZwischenGeschwistern_enabled;
			}
			set
			{
				_ruleNameAltersDifferenzZwischenGeschwistern_enabled = value;
			}
		}

		/// <summary>
		/// The limit is passed through unchanged; a value of 0 from an unfilled object reaches the
		/// engine as 0.
		/// </summary>
		public int RuleNameAltersDifferenzZwischenGeschwisternValue
		{
			get
			{
				return _ruleNameAltersDifferenzZwischenGeschwistern_value;
			}
			set
			{
				_ruleNameAltersDifferenzZwischenGeschwistern_value = value;
			}
		}

		public Severity RuleNameAltersDifferenzZwischenGeschwisternSeverity
		{
			get
			{
				return _ruleNameAltersDifferenzZwischenGeschwistern_severity;
			}
			set
			{
				_ruleNameAltersDifferenzZwischenGeschwistern_severity = value;
			}
		}

		/// <summary>
		/// The backing field uses a lower-case stem, unlike the upper-case severity field of the
		/// same rule.
		/// </summary>
		public bool RuleNamePersonDatumInZukunftEnabled
		{
			get
			{
				return _ruleNamePersonDatumInZukunft_enabled;
			}
			set
			{
				_ruleNamePersonDatumInZukunft_enabled = value;
			}
		}

		/// <summary>
		/// The severity field for this rule uses a differently cased name from its enabled field;
		/// both are private, so only the property names matter outside.
		/// </summary>
		public Severity RuleNamePersonDatumInZukunftSeverity
		{
			get
			{
				return _RuleNamePersonDatumInZukunft_severity;
			}
			set
			{
				_RuleNamePersonDatumInZukunft_severity = value;
			}
		}

		/// <summary>
		/// Flag-and-severity rule; ApplyToRulesEngine applies it right after DatumInZukunft.
		/// </summary>
		public bool RuleNamePersonEreignisOhneDatumEnabled
		{
			get
			{
				return _RuleNamePersonEreignisOhneDatum_enabled;
			}
			set
			{
				_RuleNamePersonEreignisOhneDatum_enabled = value;
			}
		}

		/// <summary>
		/// Defaults to the enum's zero value until set or copied in.
		/// </summary>
		public Severity RuleNamePersonEreignisOhneDatumSeverity
		{
			get
			{
				return _RuleNamePersonEreignisOhneDatum_severity;
			}
			set
			{
				_RuleNamePersonEreignisOhneDatum_severity = value;
			}
		}

		#region Touch
		
		/// <summary>
		/// Marks the settings as changed; the flag is never reset by this class, so it stays true
		/// for the object's lifetime.
		/// </summary>
		public void Touch()
		{
			// No property setter in this class calls this method, so changing a value leaves
			// Touched false until a caller calls Touch.
			_touched = true;
		}

		/// <summary>
		/// Read-only; Touch is the only member that changes the underlying field.
		/// </summary>
		public bool Touched
		{
			get { return _touched; }
		}
		
		#endregion Touch

		#region Private members

		/// <summary>
		/// Starts false so an untouched object reports no changes.
		/// </summary>
		private bool _touched = false;
		/// <summary>
		/// One logger is shared by all instances; both transfer methods and the tracer in
		/// ApplyToRulesEngine write to it.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger(typeof(SettingsDto));

		/// <summary>
		/// None of these fields has an initializer. Strings start as null, ints as 0 and bools as
		/// false until a setter or a transfer assigns them.
		/// </summary>
		private string _isoCode;
		private string _licenceeFirstName;
		private string _licenceeLastName;
		private string _licenceeKey;
		private string _licenceeEmailVerificationCode;
		private bool _useOutlookAsMailserver;
		private bool _tracingEnabled;
		private string _userMode;
		private string _geburtsnachname;
		private string _miveniaPath;
		private string _miveniaUser;
		private string _miveniaPassword;
		private string _licenceeEmail;
		private string _defaultCountry;
		/// <summary>
		/// Backs NameMachineDefaultFrequency; it starts at 0, which is what a transfer out sends if
		/// nothing was copied in first.
		/// </summary>
		private int _defaultFrequency;
		private int _maxStepCountDialogHistory;
		private int _maxStepCountPersonHistory;
		private int _maxCountRecentFiles;
		private string _presetPortraitImageSource;

		/// <summary>
		/// Each rule's fields sit together as enabled, value and severity, and those are the fields
		/// ApplyToRulesEngine reads through the properties.
		/// </summary>
		private bool _ruleNameMindestalterEhe_enabled;
		private int _ruleNameMindestalterEhe_value;
		private Severity _ruleNameMindestalterEhe_severity;

		private bool _ruleNameMindestalterPartnerschaft_enabled;
		private int _ruleNameMindestalterPartnerschaft_value;
		private Severity _ruleNameMindestalterPartnerschaft_severity;


		private bool _ruleNameMindestalterEltern_enabled;
		private int _ruleNameMindestalterEltern_value;
		private Severity _ruleNameMindestalterEltern_severity;

		private bool _ruleNameHoechstAlterVater_enabled;
		private int _ruleNameHoechstAlterVater_value;
		private Severity _ruleNameHoechstAlterVater_severity;

		private bool _ruleNameHoechstAlterMutter_enabled;
		private int _ruleNameHoechstAlterMutter_value;
		private Severity _ruleNameHoechstAlterMutter_severity;

		private bool _ruleNameHoechstAlterLebendePerson_enabled;
		private int _ruleNameHoechstAlterLebendePerson_value;
		private Severity _ruleNameHoechstAlterLebendePerson_severity;

		/// <summary>
		/// In this triplet the casing changes between fields; the properties above map each one
		/// correctly.
		/// </summary>
		private bool _RuleNamePersonOhneBeziehungen_enabled;
		private int _ruleNamePersonOhneBeziehungen_value;
		private Severity _RuleNamePersonOhneBeziehungen_severity;

		private bool _RuleNamePersonMaximaleAnzahlKinder_enabled;
		private int _ruleNamePersonMaximaleAnzahlKinder_value;
		private Severity _ruleNamePersonMaximaleAnzahlKinder_severity;

		/// <summary>
		/// Presence rules keep only two fields, with no value field, matching their two properties.
		/// </summary>
		private bool _RuleNamePersonMitBild_enabled;
		private Severity _RuleNamePersonMitBild_severity;

		private bool _RuleNamePersonGeschlechtAngegeben_enabled;
		private Severity _RuleNamePersonGeschlechtAngegeben_severity;

		private bool _RuleNamePersonMitGeburtsdatum_enabled;
		private Severity _RuleNamePersonMitGeburtsdatum_severity;

		private bool _RuleNameTotePersonMitSterbedatum_enabled;
		private Severity _RuleNameTotePersonMitSterbedatum_severity;
		
		private bool _ruleNameAltersDifferenzZwischenGeschwistern_enabled;
		private int _ruleNameAltersDifferenzZwischenGeschwistern_value;
		private Severity _ruleNameAltersDifferenzZwischenGeschwistern_severity;

		/// <summary>
		/// Enabled and severity use different casings here; DatumInZukunft has no value field.
		/// </summary>
		private bool _ruleNamePersonDatumInZukunft_enabled;
		private Severity _RuleNamePersonDatumInZukunft_severity;

		private bool _RuleNamePersonEreignisOhneDatum_enabled;
		private Severity _RuleNamePersonEreignisOhneDatum_severity;

		#endregion Private members
	}
}
