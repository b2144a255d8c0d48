/*
 * Central list of command name strings, so the code that creates commands and the code that names
 * them in handler attributes share one spelling. Because the values are const, they are copied
 * into each compiled caller, and changing one requires rebuilding every assembly that uses it.
 */
namespace com.mivenia.framework.gui.command
{
    public class GlobalCommandNames
    {
        public const string Neu = "Neu";
        public const string Beenden = "Beenden";
        public const string OpenDocument = "OpenDocument";
        public const string ImportDocument = "ImportDocument";
        public const string ExportDocument = "ExportDocument";
        public const string ImportVcfFile = "ImportVcfFile";
        public const string ImportVcfFolder = "ImportVcfFolder";
        public const string SaveDocument = "SaveDocument";
        public const string SaveDocumentAs = "SaveDocumentAs";
        public const string EditSettings = "EditSettings";
        public const string PrintDocument = "PrintDocument";
        public const string PrintPreview = "PrintPreview";
        public const string PrintSettings = "PrintSettings";
        public const string Cut = "Cut";
        public const string Copy = "Copy";
        public const string Paste = "Paste";
        public const string CancelDialog = "CancelDialog";
        /// <summary>
        /// Undo and Redo map to values that differ from their field names, so code must use these
        /// constants and not the field names as literal strings.
        /// </summary>
        public const string Undo = "UndoAction";
        public const string Redo = "RedoAction";
        public const string Help = "Help";
        public const string About = "About";
        public const string Tipps = "Tipps";
        public const string MiveniaWeb = "MiveniaWeb";
        public const string BrowserBack = "BrowserBack";
        public const string BrowserHome = "BrowserHome";
        public const string BrowserNext = "BrowserNext";
        public const string BrowserExtern = "BrowserExtern";
        public const string NavigateHome = "NavigateHome";
        public const string NavigateBack = "NavigateBack";
        public const string NavigateForward = "NavigateForward";
        public const string NavigateNextError = "NavigateNextError";
        public const string NavigateNextInfo = "NavigateNextInfo";
        public const string NavigateNextWarning = "NavigateNextWarning";
        /// <summary>
        /// Both status output values differ from their field names in casing, with a lowercase a
        /// inside the word; compare against the constant rather than a retyped string.
        /// </summary>
        public const string StatusAusgabeLoeschen = "StatusausgabeLoeschen";
        public const string StatusAusgabeAnzeigen = "StatusausgabeAnzeigen";
        public const string RibbonAnzeigen = "RibbonAnzeigen";
        public const string MenuAnzeigen = "MenuAnzeigen";
        public const string ToggleShowNavigationTree = "ToggleShowNavigationTree";
        public const string ToggleShowInfoPanel = "ToggleShowInfoPanel";
        public const string ShowStatusMessages = "ShowStatusMessages";
        public const string ShowNormalMenuAndToolbar = "ShowNormalMenuAndToolbar";
    }
}
