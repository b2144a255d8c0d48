/*
 * Gathers the string keys that the main window and its dialogs use to look up commands, icons,
 * wizard steps, privileges, resource texts and status messages, grouped into static classes by
 * purpose. Many command names are not literals but aliases of DallaNorCommandNames constants, so
 * both sides name the same registered command. Everything is const and fixed at compile time,
 * except the Kommando navigation names, which are properties read on each access.
 */
using com.mivenia.family.application;

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
	/// <summary>
	/// Names of the commands the main window looks up, each pointed at a command that a dialog registers.
	/// </summary>
	public static class CommandNames
	{
		/// <summary>
		/// As a const set from another constant, the value is copied into each caller at compile
		/// time, so a changed DallaNorCommandNames value reaches callers only after they are
		/// rebuilt.
		/// </summary>
		public const string PersonSelectCommand = DallaNorCommandNames.SearchPerson;
		/// <summary>
		/// A plain literal, so it matches a command only where the registering side uses exactly
		/// this text.
		/// </summary>
		public const string SearchEventCommand = "SearchEvent";
		public const string ShowInNavigationTreeCommand = DallaNorCommandNames.ShowPersonInObjectTree;
		public const string PersonOpenCommand = DallaNorCommandNames.GotoCurrentPerson;
	}

	/// <summary>
	/// The database connection command aliases a DallaNorCommandNames constant, while the two
	/// home-location commands hold their own names.
	/// </summary>
	public static class CoreCommands
	{
		public const string ConnectDatabaseCommand = DallaNorCommandNames.PersistAllLocations;
		public const string SelectHomeLocationForConnectingCommand = "SelectHomeLocationForConnecting";
		public const string SelectHomeLocationForFamilyConnectingCommand = "SelectHomeLocationForFamilyConnecting";
	}

	/// <summary>
	/// Commands of the person and location dialogs and of the main window's message navigation.
	/// </summary>
	public static class Kommando
	{
		/// <summary>
		/// Expression-bodied properties rather than const fields: each read fetches the
		/// DallaNorCommandNames value at run time, and these names cannot serve as case labels or
		/// attribute arguments, which need constants.
		/// </summary>
		public static string INFO_PANEL_NAVIGATION_BACK => DallaNorCommandNames.GotoPrevPersonInHistory;
		public static string INFO_PANEL_NAVIGATION_FORWARD => DallaNorCommandNames.GotoNextPersonInHistory;
		public static string INFO_PANEL_NAVIGATION_FIRST => DallaNorCommandNames.GotoPersonListFirst;
		public static string INFO_PANEL_NAVIGATION_PREV => DallaNorCommandNames.GotoPersonListPrev;
		public static string INFO_PANEL_NAVIGATION_NEXT => DallaNorCommandNames.GotoPersonListNext;
		public static string INFO_PANEL_NAVIGATION_LAST => DallaNorCommandNames.GotoPersonListLast;
		/// <summary>
		/// Location navigation mirrors the person set above, with back and forward through history
		/// and first, previous, next and last through the list.
		/// </summary>
		public static string LOCATION_NAVIGATION_BACK => DallaNorCommandNames.GotoPrevLocationInHistory;
		public static string LOCATION_NAVIGATION_FORWARD => DallaNorCommandNames.GotoNextLocationInHistory;
		public static string LOCATION_NAVIGATION_FIRST => DallaNorCommandNames.GotoLocationListFirst;
		public static string LOCATION_NAVIGATION_PREV => DallaNorCommandNames.GotoLocationListPrev;
		public static string LOCATION_NAVIGATION_NEXT => DallaNorCommandNames.GotoLocationListNext;
		public static string LOCATION_NAVIGATION_LAST => DallaNorCommandNames.GotoLocationListLast;
		/// <summary>
		/// Const literals, so unlike the properties above they can be used where a constant is
		/// required.
		/// </summary>
		public const string SHOW_ERROR_MESSAGES = "NavigateNextError";
		public const string SHOW_WARNING_MESSAGES = "NavigateNextWarning";
		public const string SHOW_INFORMATION_MESSAGES = "NavigateNextInfo";
	}

	public static class ApplicationConstants
	{
		public const string MIVENIA_FAMILY_COMPANY = "MIVENIA_FAMILY_COMPANY";

		public static class Commands
		{
			/// <summary>
			/// Both entries alias DallaNorCommandNames constants, so a lookup by Import or Export
			/// finds whatever command is registered under those names.
			/// </summary>
			public const string Import = DallaNorCommandNames.PersistAllPersons;
			public const string Export = DallaNorCommandNames.ImportPersons;
		}
	}

	/// <summary>
	/// Keys of the images in the application's icon list.
	/// </summary>
	public static class ImageKeys
	{
		/// <summary>
		/// Each key equals its own identifier, so an image added to the list under that text is
		/// found by the constant.
		/// </summary>
		public const string ConnectionToDbBlue = "ConnectionToDbBlue";
		public const string PfyFile = "PfyFile";
		public const string JsonFile = "JsonFile";
		public const string GedcomFile = "GedcomFile";
		public const string SettingsDatabase = "SettingsDatabase";
		public const string RecentFileHistory = "RecentFileHistory";
	}

	public static class WizardStepNames
	{
		public const string Ergebnis = "Ergebnis";
	}

	public static class PrivilegeNames
	{
		/// <summary>
		/// Identifier and value differ, and lookups compare only the value "Textbausteine".
		/// </summary>
		public const string AccessLevelTextBausteine = "Textbausteine";
	}

	public static class CommonValues
	{
		public const string MIVENIA_WEB_HP = "http://www.example.org/";
	}

	/// <summary>
	/// Resource keys of the main window's messages (a key for the ResourceManager holds its own name).
	/// </summary>
	public static class I18NKeyMain
	{
		public const string I18N_S_MAIN = "I18N_S_MAIN";
		public const string I18N_H_PROGRAMM = "I18N_H_PROGRAMM";
	}

	public static class I18NKeyNodeManagement
	{
		public const string I18N_DELETE_ALL_NOT_POSSIBLE = "I18N_DELETE_ALL_NOT_POSSIBLE";
		public const string I18N_DELETE_ALL_QUESTION = "I18N_DELETE_ALL_QUESTION";
		public const string I18N_NODEMANAGEMENT_DB_ERR = "I18N_NODEMANAGEMENT_DB_ERR";
		public const string I18N_DELETE_ALL_DONE = "I18N_DELETE_ALL_DONE";
		public const string I18N_DELETE_ALL_ERR = "I18N_DELETE_ALL_ERR";
		public const string I18N_DELETE_ERR_0 = "I18N_DELETE_ERR_0";
	}

	public static class DirectLinksSusceptible
	{
		/// <summary>
		/// Holds two kinds of value: most entries are their own names, while entries such as
		/// NaviHome or EditUndo hold German display text directly.
		/// </summary>
		public const string OnlineLoginCancelled = "OnlineLoginCancelled";
		public const string SearchPers = "SearchPers";
		public const string SearchPerson = "SearchPerson";
		public const string DelIde = "DelIde";
		public const string ExpDel = "ExpDel";
		public const string ChoPic = "ChoPic";
		public const string ConfigMenu = "ConfigMenu";
		/// <summary>
		/// A composite format string with one placeholder, so string.Format with 3 gives
		/// "Navigation 3 Schritt(e) zurück".
		/// </summary>
		public const string NaviBackFrom0Step = "Navigation {0} Schritt(e) zurück";
		public const string NaviHome = "Navigation zur Startseite";
		public const string NaviError = "Navigation zum nächsten Fehler";
		public const string NaviInfo = "Navigation zum nächsten Hinweis";
		public const string NaviWarning = "Navigation zur nächsten Warnung";
		public const string EditUndo = "Änderungen verworfen";
		public const string DirEditUndo = "Änderung im Dialog zurückgenommen oder wiederholt";
		public const string AllSouFiles = "AllSouFiles";
		public const string SelPersFile = "SelPersFile";
		public const string StartReadOf0Source = "Lesen von {0} beginnt";
		/// <summary>
		/// Ends in a space and has no placeholder, so a source name is appended directly: with
		/// "x.ged" the text becomes "Fehler beim Lesen von x.ged".
		/// </summary>
		public const string ErrRead = "Fehler beim Lesen von ";
		public const string MsgIsFound = "MsgIsFound";
		public const string FileNotExist = "FileNotExist";
		public const string TryReadLast = "TryReadLast";
		public const string TryAutomLast = "TryAutomLast";
		public const string StartAppMenu = "Menü wird umgeschaltet";
	}
}
