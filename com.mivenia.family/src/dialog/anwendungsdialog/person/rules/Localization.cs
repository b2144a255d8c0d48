/*
 * Holds the string keys that the validation-result views use. RL holds label keys for the resource
 * manager, RN holds control and bound-property names, and LTxt holds numbered texts. Every value
 * is a plain string compared as written. A mismatch with the resource file or the bound DTO shows
 * up only when the lookup or the binding runs. Nested classes let a key be written the way it
 * reads, as a dotted path.
 */
namespace com.mivenia.family.localization
{
    /// <summary>
    /// Keys of the labels the validation results look up through the resource manager.
    /// </summary>
    public static class RL
    {
        public const string CommonMessageboxinputtextNameCaptionText = "CommonMessageboxinputtextNameCaptionText";
        public const string ControlIconsText = "ControlIconsText";
        public const string IndexlistSortHelptextImage = "IndexlistSortHelptextImage";
        public const string IndexlistSortRemovebuttonText = "IndexlistSortRemovebuttonText";
        public const string FactsplitviewRelevanttodate = "FactsplitviewRelevanttodate";
        public const string FieldQualifierSortCaptaint = "FieldQualifierSortCaptaint";
        public const string InformationenlistedialogInfoactType = "InformationenlistedialogInfoactType";
        public const string ValidationMessageErrorFree = "ValidationMessageErrorFree";

        /// <summary>
        /// Each nested class spells one level of a dotted key. The constant's value is the path of
        /// class names joined by dots. For example, RL.TabelleEreignis.Name holds
        /// "TabelleEreignis.Name".
        /// </summary>
        public static class IndexlistSortSortdialogAddButton { public const string Text = "IndexlistSortSortdialogAddButton.Text"; }
        public static class TabelleEreignis { public const string Name = "TabelleEreignis.Name"; }
        public static class KommentarKategorieBezeichner { public const string Ueberschrift = "KommentarKategorieBezeichner.Ueberschrift"; }
        public static class KontrolliertePersonKomponente { public static class Aux { public const string ProcessingErroractType = "KontrolliertePersonKomponente.Aux.ProcessingErroractType"; } }
        public static class TabellePflegestufePflegestufenart { public static class Bemerkung { public const string Text = "TabellePflegestufePflegestufenart.Bemerkung.Text"; } }
        public static class ListeImportierterObjekte { public const string DetailDescription = "ListeImportierterObjekte.DetailDescription"; }
        public static class EntityFactRelevantfordisplay { public const string ResourceSettingValue = "EntityFactRelevantfordisplay.ResourceSettingValue"; }
        public static class StatusInformationDialog { public const string Validatetitle = "StatusInformationDialog.Validatetitle"; }

        public static class TabelleRegelKontrolllistenartId
        {
            /// <summary>
            /// The path is reached through a static field here, then an instance field in IdKeys,
            /// then one in IdLabels. That gives
            /// RL.TabelleRegelKontrolllistenartId.Id.Id.IdentifiedInsertValidationRule.
            /// </summary>
            public static readonly IdKeys Id = new IdKeys();
        }

        /// <summary>
        /// A nested class may not share its outer class's name, so the second "Id" level is a field.
        /// </summary>
        public sealed class IdKeys
        {
            public readonly IdLabels Id = new IdLabels();
        }

        public sealed class IdLabels
        {
            /// <summary>
            /// This is a readonly instance field, not a const. It is read through an instance, and
            /// its text spells the same access path as the code uses.
            /// </summary>
            public readonly string IdentifiedInsertValidationRule = "TabelleRegelKontrolllistenartId.Id.Id.IdentifiedInsertValidationRule";
        }
    }

    /// <summary>
    /// Names of the validation results' controls and of the DTO properties they are bound to.
    /// </summary>
    public static class RN
    {
        public static class DlgValidierungsergebnisse
        {
            public const string Name = "DlgValidierungsergebnisse";
            /// <summary>
            /// These are the control names inside the dialog. The names must match the controls
            /// exactly for a lookup by name to find them.
            /// </summary>
            public const string DataGridViewTasks = "dataGridViewTasks";
            public const string CountErrors = "txtErrors";
            public const string CountWarnings = "txtWarnings";
            public const string CountInformation = "txtInformations";
            /// <summary>
            /// These are the names of the DTO properties the count boxes are bound to, not texts
            /// shown to the user.
            /// </summary>
            public const string ErrorCount = "AnzahlFehler";
            public const string WarningCount = "AnzahlWarnungen";
            public const string InformationCount = "AnzahlHinweise";
            /// <summary>
            /// "0" is a .NET custom numeric format. It prints the count as a whole number, so 12
            /// shows as "12" and 0 shows as "0".
            /// </summary>
            public const string CountFormat = "0";
            public const string DataGridViewImageColumnStateImage = "columnStateImage";
            public const string DataGridViewTextBoxColumnStatus = "columnStatus";
            public const string DataGridViewTextBoxColumnEreignis = "columnEreignis";
            public const string DataGridViewTextBoxColumnObject = "columnObject";
            public const string DataGridViewTextBoxColumnMessage = "columnMessage";
            /// <summary>
            /// These are the property names the grid columns are bound to. Each must exist on the
            /// row object under exactly this spelling.
            /// </summary>
            public const string StateImage = "Icon";
            public const string Error = "Severity";
            public const string EventType = "Rulename";
            public const string Object = "ObjectDescription";
            public const string Message = "Description";
            public const string Ereignis = "Ereignis";
            public const string Objekt = "Objekt";
            public const string Nachricht = "Nachricht";
        }
    }

    /// <summary>
    /// Hidden texts by number; like hg.hqn they give the number as text.
    /// </summary>
    public static class LTxt
    {
        /// <summary>
        /// A C# identifier cannot begin with a digit, so the number is prefixed with an underscore.
        /// The value is the number as text.
        /// </summary>
        public const string _7264 = "7264";
    }
}
