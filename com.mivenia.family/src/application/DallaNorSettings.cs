/*
 * Exposes the program's settings as typed properties. Each one reads and writes a single named
 * entry through ApplicationSettings' GetString, GetBool, GetInt and GetSeverity helpers and their
 * setters, using the property name as the key. Getters given a second argument use that value as
 * the fallback; the others leave the missing-entry result to the base class. The rule entries come
 * in groups of Enabled, an optional Value, and Severity per rule. Touch and Touched keep a
 * separate in-memory flag that none of the setters change.
 */
namespace com.mivenia.family.application
{
	using framework.common.validation;
	using interfaces;

	/// <summary>
	/// The program's persisted settings: each ISettings property is one entry of the user's config
	/// file; the rule entries default to the limits and severities the rules are made with.
	/// </summary>
	public class DallaNorSettings : ApplicationSettings, ISettings
	{
		/// <summary>
		/// All storage comes from the base class, which receives the application name and
		/// directory. This class adds no state of its own beyond the touched flag.
		/// </summary>
		public DallaNorSettings(string appname, string directory) : base(appname, directory)
		{
		}

		/// <summary>
		/// Falls back to "de" when no entry is stored; the setter writes whatever string it is
		/// given.
		/// </summary>
		public string IsoCode { get { return this.GetString("IsoCode", "de"); } set { this.SetString("IsoCode", value); } }
		/// <summary>
		/// The Lizenznehmer entries have no fallback argument, so an absent key yields whatever the
		/// base class returns for a missing string.
		/// </summary>
		public string LizenznehmerVorname { get { return this.GetString("LizenznehmerVorname"); } set { this.SetString("LizenznehmerVorname", value); } }
		public string LizenznehmerName { get { return this.GetString("LizenznehmerName"); } set { this.SetString("LizenznehmerName", value); } }
		public string LizenznehmerKey { get { return this.GetString("LizenznehmerKey"); } set { this.SetString("LizenznehmerKey", value); } }
		public string LizenznehmerEmailverificationCode { get { return this.GetString("LizenznehmerEmailverificationCode"); } set { this.SetString("LizenznehmerEmailverificationCode", value); } }
		/// <summary>
		/// Bool entries without a fallback leave the missing-key value to GetBool.
		/// </summary>
		public bool UseOutlookAsMailserver { get { return this.GetBool("UseOutlookAsMailserver"); } set { this.SetBool("UseOutlookAsMailserver", value); } }
		public bool TracingEnabled { get { return this.GetBool("TracingEnabled"); } set { this.SetBool("TracingEnabled", value); } }
		/// <summary>
		/// Stores a plain string that falls back to UserRole.Normal. Nothing here checks that a
		/// stored value is one of the UserRole values.
		/// </summary>
		public string UserMode { get { return this.GetString("UserMode", UserRole.Normal); } set { this.SetString("UserMode", value); } }
		public string BirthName { get { return this.GetString("BirthName"); } set { this.SetString("BirthName", value); } }
		public string MiveniaPath { get { return this.GetString("MiveniaPath"); } set { this.SetString("MiveniaPath", value); } }
		public string MiveniaUser { get { return this.GetString("MiveniaUser"); } set { this.SetString("MiveniaUser", value); } }
		public string MiveniaPassword { get { return this.GetString("MiveniaPassword"); } set { this.SetString("MiveniaPassword", value); } }
		public string LizenznehmerEmail { get { return this.GetString("LizenznehmerEmail"); } set { this.SetString("LizenznehmerEmail", value); } }
		public string NameMachineDefaultCountry { get { return this.GetString("NameMachineDefaultCountry"); } set { this.SetString("NameMachineDefaultCountry", value); } }
		/// <summary>
		/// Has no fallback, unlike the history and recent-file limits below.
		/// </summary>
		public int NameMachineDefaultFrequency { get { return this.GetInt("NameMachineDefaultFrequency"); } set { this.SetInt("NameMachineDefaultFrequency", value); } }
		/// <summary>
		/// The dialog and person history limits both fall back to 20, and the recent-files limit
		/// falls back to 10. Values are stored as given, with no bound checked here.
		/// </summary>
		public int MaxStepcountDialogHistory { get { return this.GetInt("MaxStepcountDialogHistory", 20); } set { this.SetInt("MaxStepcountDialogHistory", value); } }
		public int MaxStepcountPersonHistory { get { return this.GetInt("MaxStepcountPersonHistory", 20); } set { this.SetInt("MaxStepcountPersonHistory", value); } }
		public int MaxCountRecentFiles { get { return this.GetInt("MaxCountRecentFiles", 10); } set { this.SetInt("MaxCountRecentFiles", value); } }
		public string PresetPortraitImageSource { get { return this.GetString("PresetPortraitImageSource"); } set { this.SetString("PresetPortraitImageSource", value); } }
		/// <summary>
		/// These two getters fall back to the exact strings "Description" and "Default", so code
		/// comparing against them must use the same spelling.
		/// </summary>
		public string RemarkDetailsShownWhenClicked { get { return this.GetString("RemarkDetailsShownWhenClicked", "Description"); } set { this.SetString("RemarkDetailsShownWhenClicked", value); } }
		public string NodeAppearance { get { return this.GetString("NodeAppearance", "Default"); } set { this.SetString("NodeAppearance", value); } }
		/// <summary>
		/// The first rule group falls back to true for Enabled, 18 for Value and Error for
		/// Severity. Each key string is written out twice, once in the getter and once in the
		/// setter. Changing one without the other makes the setter write an entry the getter never
		/// reads.
		/// </summary>
		public bool RuleNameMindestalterEheEnabled { get { return this.GetBool("RuleNameMindestalterEheEnabled", true); } set { this.SetBool("RuleNameMindestalterEheEnabled", value); } }
		public int RuleNameMindestalterEheValue { get { return this.GetInt("RuleNameMindestalterEheValue", 18); } set { this.SetInt("RuleNameMindestalterEheValue", value); } }
		public Severity RuleNameMindestalterEheSeverity { get { return this.GetSeverity("RuleNameMindestalterEheSeverity", Severity.Error); } set { this.SetSeverity("RuleNameMindestalterEheSeverity", value); } }
		/// <summary>
		/// Follows the same three-entry pattern, with Value falling back to 16 and Severity to
		/// Error.
		/// </summary>
		public bool RuleNameMindestalterPartnerschaftEnabled { get { return this.GetBool("RuleNameMindestalterPartnerschaftEnabled", true); } set { this.SetBool("RuleNameMindestalterPartnerschaftEnabled", value); } }
		public int RuleNameMindestalterPartnerschaftValue { get { return this.GetInt("RuleNameMindestalterPartnerschaftValue", 16); } set { this.SetInt("RuleNameMindestalterPartnerschaftValue", value); } }
		public Severity RuleNameMindestalterPartnerschaftSeverity { get { return this.GetSeverity("RuleNameMindestalterPartnerschaftSeverity", Severity.Error); } set { this.SetSeverity("RuleNameMindestalterPartnerschaftSeverity", value); } }
		/// <summary>
		/// Unlike the two groups above, this group's Severity falls back to Warning rather than
		/// Error; Value falls back to 12.
		/// </summary>
		public bool RuleNameMindestalterElternEnabled { get { return this.GetBool("RuleNameMindestalterElternEnabled", true); } set { this.SetBool("RuleNameMindestalterElternEnabled", value); } }
		public int RuleNameMindestalterElternValue { get { return this.GetInt("RuleNameMindestalterElternValue", 12); } set { this.SetInt("RuleNameMindestalterElternValue", value); } }
		public Severity RuleNameMindestalterElternSeverity { get { return this.GetSeverity("RuleNameMindestalterElternSeverity", Severity.Warning); } set { this.SetSeverity("RuleNameMindestalterElternSeverity", value); } }
		/// <summary>
		/// The Vater group falls back to 85 with Error, and the Mutter group below to 50 with
		/// Error.
		/// </summary>
		public bool RuleNameHoechstAlterVaterEnabled { get { return this.GetBool("RuleNameHoechstAlterVaterEnabled", true); } set { this.SetBool("RuleNameHoechstAlterVaterEnabled", value); } }
		public int RuleNameHoechstAlterVaterValue { get { return this.GetInt("RuleNameHoechstAlterVaterValue", 85); } set { this.SetInt("RuleNameHoechstAlterVaterValue", value); } }
		public Severity RuleNameHoechstAlterVaterSeverity { get { return this.GetSeverity("RuleNameHoechstAlterVaterSeverity", Severity.Error); } set { this.SetSeverity("RuleNameHoechstAlterVaterSeverity", value); } }
		public bool RuleNameHoechstAlterMutterEnabled { get { return this.GetBool("RuleNameHoechstAlterMutterEnabled", true); } set { this.SetBool("RuleNameHoechstAlterMutterEnabled", value); } }
		public int RuleNameHoechstAlterMutterValue { get { return this.GetInt("RuleNameHoechstAlterMutterValue", 50); } set { this.SetInt("RuleNameHoechstAlterMutterValue", value); } }
		public Severity RuleNameHoechstAlterMutterSeverity { get { return this.GetSeverity("RuleNameHoechstAlterMutterSeverity", Severity.Error); } set { this.SetSeverity("RuleNameHoechstAlterMutterSeverity", value); } }
		/// <summary>
		/// Value falls back to 107, with Error.
		/// </summary>
		public bool RuleNameHoechstAlterLebendePersonEnabled { get { return this.GetBool("RuleNameHoechstAlterLebendePersonEnabled", true); } set { this.SetBool("RuleNameHoechstAlterLebendePersonEnabled", value); } }
		public int RuleNameHoechstAlterLebendePersonValue { get { return this.GetInt("RuleNameHoechstAlterLebendePersonValue", 107); } set { this.SetInt("RuleNameHoechstAlterLebendePersonValue", value); } }
		public Severity RuleNameHoechstAlterLebendePersonSeverity { get { return this.GetSeverity("RuleNameHoechstAlterLebendePersonSeverity", Severity.Error); } set { this.SetSeverity("RuleNameHoechstAlterLebendePersonSeverity", value); } }
		/// <summary>
		/// Value falls back to 1, and Severity to Warning.
		/// </summary>
		public bool RuleNamePersonOhneBeziehungenEnabled { get { return this.GetBool("RuleNamePersonOhneBeziehungenEnabled", true); } set { this.SetBool("RuleNamePersonOhneBeziehungenEnabled", value); } }
		public int RuleNamePersonOhneBeziehungenValue { get { return this.GetInt("RuleNamePersonOhneBeziehungenValue", 1); } set { this.SetInt("RuleNamePersonOhneBeziehungenValue", value); } }
		public Severity RuleNamePersonOhneBeziehungenSeverity { get { return this.GetSeverity("RuleNamePersonOhneBeziehungenSeverity", Severity.Warning); } set { this.SetSeverity("RuleNamePersonOhneBeziehungenSeverity", value); } }
		/// <summary>
		/// Value falls back to 10, and Severity to Warning.
		/// </summary>
		public bool RuleNamePersonMaximaleAnzahlKinderEnabled { get { return this.GetBool("RuleNamePersonMaximaleAnzahlKinderEnabled", true); } set { this.SetBool("RuleNamePersonMaximaleAnzahlKinderEnabled", value); } }
		public int RuleNamePersonMaximaleAnzahlKinderValue { get { return this.GetInt("RuleNamePersonMaximaleAnzahlKinderValue", 10); } set { this.SetInt("RuleNamePersonMaximaleAnzahlKinderValue", value); } }
		public Severity RuleNamePersonMaximaleAnzahlKinderSeverity { get { return this.GetSeverity("RuleNamePersonMaximaleAnzahlKinderSeverity", Severity.Warning); } set { this.SetSeverity("RuleNamePersonMaximaleAnzahlKinderSeverity", value); } }
		/// <summary>
		/// From here some rules have no Value entry, only Enabled and Severity. PersonMitBild and
		/// GeschlechtAngegeben both fall back to Information.
		/// </summary>
		public bool RuleNamePersonMitBildEnabled { get { return this.GetBool("RuleNamePersonMitBildEnabled", true); } set { this.SetBool("RuleNamePersonMitBildEnabled", value); } }
		public Severity RuleNamePersonMitBildSeverity { get { return this.GetSeverity("RuleNamePersonMitBildSeverity", Severity.Information); } set { this.SetSeverity("RuleNamePersonMitBildSeverity", value); } }
		public bool RuleNamePersonGeschlechtAngegebenEnabled { get { return this.GetBool("RuleNamePersonGeschlechtAngegebenEnabled", true); } set { this.SetBool("RuleNamePersonGeschlechtAngegebenEnabled", value); } }
		public Severity RuleNamePersonGeschlechtAngegebenSeverity { get { return this.GetSeverity("RuleNamePersonGeschlechtAngegebenSeverity", Severity.Information); } set { this.SetSeverity("RuleNamePersonGeschlechtAngegebenSeverity", value); } }
		/// <summary>
		/// PersonMitGeburtsdatum and TotePersonMitSterbedatum fall back to Warning.
		/// </summary>
		public bool RuleNamePersonMitGeburtsdatumEnabled { get { return this.GetBool("RuleNamePersonMitGeburtsdatumEnabled", true); } set { this.SetBool("RuleNamePersonMitGeburtsdatumEnabled", value); } }
		public Severity RuleNamePersonMitGeburtsdatumSeverity { get { return this.GetSeverity("RuleNamePersonMitGeburtsdatumSeverity", Severity.Warning); } set { this.SetSeverity("RuleNamePersonMitGeburtsdatumSeverity", value); } }
		public bool RuleNameTotePersonMitSterbedatumEnabled { get { return this.GetBool("RuleNameTotePersonMitSterbedatumEnabled", true); } set { this.SetBool("RuleNameTotePersonMitSterbedatumEnabled", value); } }
		public Severity RuleNameTotePersonMitSterbedatumSeverity { get { return this.GetSeverity("RuleNameTotePersonMitSterbedatumSeverity", Severity.Warning); } set { this.SetSeverity("RuleNameTotePersonMitSterbedatumSeverity", value); } }
		/// <summary>
		/// Value falls back to 40 with Error; this is the last rule here with a Value entry.
		/// </summary>
		public bool RuleNameAltersDifferenzZwischenGeschwisternEnabled { get { return this.GetBool("RuleNameAltersDifferenzZwischenGeschwisternEnabled", true); } set { this.SetBool("RuleNameAltersDifferenzZwischenGeschwisternEnabled", value); } }
		public int RuleNameAltersDifferenzZwischenGeschwisternValue { get { return this.GetInt("RuleNameAltersDifferenzZwischenGeschwisternValue", 40); } set { this.SetInt("RuleNameAltersDifferenzZwischenGeschwisternValue", value); } }
		public Severity RuleNameAltersDifferenzZwischenGeschwisternSeverity { get { return this.GetSeverity("RuleNameAltersDifferenzZwischenGeschwisternSeverity", Severity.Error); } set { this.SetSeverity("RuleNameAltersDifferenzZwischenGeschwisternSeverity", value); } }
		/// <summary>
		/// The last two rules have no Value entry, and both fall back to Warning.
		/// </summary>
		public bool RuleNamePersonDatumInZukunftEnabled { get { return this.GetBool("RuleNamePersonDatumInZukunftEnabled", true); } set { this.SetBool("RuleNamePersonDatumInZukunftEnabled", value); } }
		public Severity RuleNamePersonDatumInZukunftSeverity { get { return this.GetSeverity("RuleNamePersonDatumInZukunftSeverity", Severity.Warning); } set { this.SetSeverity("RuleNamePersonDatumInZukunftSeverity", value); } }
		public bool RuleNamePersonEreignisOhneDatumEnabled { get { return this.GetBool("RuleNamePersonEreignisOhneDatumEnabled", true); } set { this.SetBool("RuleNamePersonEreignisOhneDatumEnabled", value); } }
		public Severity RuleNamePersonEreignisOhneDatumSeverity { get { return this.GetSeverity("RuleNamePersonEreignisOhneDatumSeverity", Severity.Warning); } set { this.SetSeverity("RuleNamePersonEreignisOhneDatumSeverity", value); } }

		/// <summary>
		/// Held only in memory and never passed to the base class's storage. It starts false, and
		/// no member of this class sets it back.
		/// </summary>
		private bool touched;

		/// <summary>
		/// None of the property setters call this. A caller that changes settings must call Touch
		/// itself for Touched to report the change.
		/// </summary>
		public void Touch()
		{
			touched = true;
		}

		/// <summary>
		/// Read-only view of the flag. Once Touch has run it stays true for the life of this
		/// instance, since only this class can reach the private field.
		/// </summary>
		public bool Touched
		{
			get { return touched; }
		}
	}
}
