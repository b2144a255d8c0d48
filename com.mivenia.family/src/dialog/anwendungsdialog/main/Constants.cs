/*
 * Binds each home page link id to a dialog name taken from the application's dialog constants, so
 * the link and the dialog share one name.
 */
using com.mivenia.family.application;

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
	/// <summary>
	/// The dialogs the home page links to.
	/// </summary>
	internal static class Constants
	{
		public const string idDialogGedcomImportExportSwitch = DallaNorApplication.DialogConstants.Administration;
		/// <summary>
		/// The vCard export link opens the person dialog.
		/// </summary>
		public const string idDialogVCardExport = DallaNorApplication.DialogConstants.Person;
		public const string idDialogStartDatenabgleich = DallaNorApplication.DialogConstants.ValidationResults;
		public const string idDialogFehlerprotokollAnzeigen = DallaNorApplication.DialogConstants.Diagnosis;
	}
}
