/*
 * Declares every user setting as one read-write property: licensee data, paths and login,
 * defaults, history and recent-file limits, display choices, and the plausibility-rule options.
 * The persisted settings and the settings DTO both implement it, and the DTO copies values by
 * matching property names. A new setting therefore needs the same name and type in both. Touch and
 * Touched are the only members beyond plain properties.
 */
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.interfaces
{
  /// <summary>
  /// The user's settings, one property each; the persisted settings and the settings DTO share
  /// them, and the DTO copies them by name.
  /// </summary>
  public interface ISettings
  {
    string IsoCode { get; set; }
    string LizenznehmerVorname { get; set; }
    string LizenznehmerName { get; set; }
    string LizenznehmerKey { get; set; }
    string LizenznehmerEmailverificationCode { get; set; }
    /// <summary>
    /// The boolean switches are plain flags with no third state.
    /// </summary>
    bool UseOutlookAsMailserver { get; set; }
    bool TracingEnabled { get; set; }
    string UserMode { get; set; }
    string BirthName { get; set; }
    string MiveniaPath { get; set; }
    string MiveniaUser { get; set; }
    string MiveniaPassword { get; set; }
    string LizenznehmerEmail { get; set; }
    string NameMachineDefaultCountry { get; set; }
    int NameMachineDefaultFrequency { get; set; }
    /// <summary>
    /// These limits are plain ints. Nothing in the interface bounds their range.
    /// </summary>
    int MaxStepcountDialogHistory { get; set; }
    int MaxStepcountPersonHistory { get; set; }
    int MaxCountRecentFiles { get; set; }
    string PresetPortraitImageSource { get; set; }
    string RemarkDetailsShownWhenClicked { get; set; }
    string NodeAppearance { get; set; }
    /// <summary>
    /// Each plausibility rule has an Enabled flag and a Severity, and rules with a threshold also
    /// have an int Value. The names follow RuleIdent with a RuleName prefix and ö written as oe.
    /// For example, HöchstAlterVater becomes RuleNameHoechstAlterVater.
    /// </summary>
    bool RuleNameMindestalterEheEnabled { get; set; }
    int RuleNameMindestalterEheValue { get; set; }
    Severity RuleNameMindestalterEheSeverity { get; set; }
    bool RuleNameMindestalterPartnerschaftEnabled { get; set; }
    int RuleNameMindestalterPartnerschaftValue { get; set; }
    Severity RuleNameMindestalterPartnerschaftSeverity { get; set; }
    bool RuleNameMindestalterElternEnabled { get; set; }
    int RuleNameMindestalterElternValue { get; set; }
    Severity RuleNameMindestalterElternSeverity { get; set; }
    bool RuleNameHoechstAlterVaterEnabled { get; set; }
    int RuleNameHoechstAlterVaterValue { get; set; }
    Severity RuleNameHoechstAlterVaterSeverity { get; set; }
    bool RuleNameHoechstAlterMutterEnabled { get; set; }
    int RuleNameHoechstAlterMutterValue { get; set; }
    Severity RuleNameHoechstAlterMutterSeverity { get; set; }
    bool RuleNameHoechstAlterLebendePersonEnabled { get; set; }
    int RuleNameHoechstAlterLebendePersonValue { get; set; }
    Severity RuleNameHoechstAlterLebendePersonSeverity { get; set; }
    bool RuleNamePersonOhneBeziehungenEnabled { get; set; }
    int RuleNamePersonOhneBeziehungenValue { get; set; }
    Severity RuleNamePersonOhneBeziehungenSeverity { get; set; }
    bool RuleNamePersonMaximaleAnzahlKinderEnabled { get; set; }
    int RuleNamePersonMaximaleAnzahlKinderValue { get; set; }
    Severity RuleNamePersonMaximaleAnzahlKinderSeverity { get; set; }
    /// <summary>
    /// PersonMitBild, PersonGeschlechtAngegeben, PersonMitGeburtsdatum and TotePersonMitSterbedatum
    /// have no Value, only Enabled and Severity. AltersDifferenzZwischenGeschwistern has a Value
    /// again.
    /// </summary>
    bool RuleNamePersonMitBildEnabled { get; set; }
    Severity RuleNamePersonMitBildSeverity { get; set; }
    bool RuleNamePersonGeschlechtAngegebenEnabled { get; set; }
    Severity RuleNamePersonGeschlechtAngegebenSeverity { get; set; }
    bool RuleNamePersonMitGeburtsdatumEnabled { get; set; }
    Severity RuleNamePersonMitGeburtsdatumSeverity { get; set; }
    bool RuleNameTotePersonMitSterbedatumEnabled { get; set; }
    Severity RuleNameTotePersonMitSterbedatumSeverity { get; set; }
    bool RuleNameAltersDifferenzZwischenGeschwisternEnabled { get; set; }
    int RuleNameAltersDifferenzZwischenGeschwisternValue { get; set; }
    Severity RuleNameAltersDifferenzZwischenGeschwisternSeverity { get; set; }
    /// <summary>
    /// The last two rules also have no Value.
    /// </summary>
    bool RuleNamePersonDatumInZukunftEnabled { get; set; }
    Severity RuleNamePersonDatumInZukunftSeverity { get; set; }
    bool RuleNamePersonEreignisOhneDatumEnabled { get; set; }
    Severity RuleNamePersonEreignisOhneDatumSeverity { get; set; }
    void Touch();

    /// <summary>
    /// Touched has only a getter. Callers cannot set it directly, only through Touch or the
    /// implementation.
    /// </summary>
    bool Touched { get; }
  }
}
