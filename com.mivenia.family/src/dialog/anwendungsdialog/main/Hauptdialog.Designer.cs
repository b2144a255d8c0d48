using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.common.ribbon;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.message;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.framework.gui.service.Interfaces;
using Elegant.Ui;
using Button = System.Windows.Forms.Button;
using Label = System.Windows.Forms.Label;
using Timer = System.Windows.Forms.Timer;

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
	/// <summary>
	/// Designer part of the main window: the controls its pieces use and the state they share.
	/// </summary>
	public sealed partial class Hauptdialog
	{
		private IContainer components;

		#region services and state
		private IPersonService _personService;
		private ILocationService _locationService;
		private IApplicationStatusFacilityService _appService;
		private IImageService _imageService;
		private IBrowserService _browserService;
		private ISettingsDtoService _applicationState;
		private static DialogWechselService m_DialogWechselService;
		private NavTreeForm _navigationTreeDialog;
		private DlgSplash m_Splash;
		private RibbonCaptions m_RibbonCaptions;
		private Printer m_Printer;
		private static IProgressControl m_ProgressWindow;
		private readonly BackgroundWorker _expThread = new BackgroundWorker();
		private readonly BackgroundWorker _locThread = new BackgroundWorker();
		private readonly BackgroundWorker _excThread = new BackgroundWorker();
		private string m_FileToOpen;
		private string _loginUserName;
		private string _loginPassWord;
		private string _gedcomFileName;
		private DialogBase _lastErrorDialog;
		private DialogBase _lastInfoDialog;
		private DialogBase _lastWarningDialog;
		private bool _menuLayoutDone;
		private bool _handlePending;
		private bool m_RedrawSuspended;
		private bool m_ResizeLayoutSuspended;
		private bool m_StartupCompleted;
		private bool m_CancelAction;
		private bool _closeWithoutQuestion;
		private bool _isDirty;
		private bool _startFileRead;
		private bool _gedcomFileRead;
		private bool filterLevelA;
		private bool filterLevel1;
		private bool filterLevel2;
		private bool filterLevel3;
		private bool _hauptdialog_Should_Close;
		private bool _hauptdialog_Closed;
		private bool _hauptdialog_Is_Closing;
		private bool _hauptdialog_Is_MigratingDatabase;
		private static bool _wasStartedFromMiveniaClassic;
		private static int _parsedPersonCount;
		private static int _personsPerProgressStep = 1;
		private int _errorCountBeforeImport;
		private int _warningCountBeforeImport;
		private int _infoCountBeforeImport;
		private int _step;
		private int _counter;
		private int _newLocations;
		private int _renLocations;
		private int _modLocations;
		private int m_PersonCountWeight;
		private int m_PersonUpdateCount;
		private int m_PersonSkipCount;
		private int m_PersonInsertCount;
		private int m_ImpExpPersonErrors;
		private int m_ActualPersonCount;
		private int m_ActualExportPersonCount;
		private int _nWarnings;
		private int _nErrors;
		private int Int_LastFiles;
		private IntPtr m_RedrawSuspendedHandle;
		private Exception _impError;
		private Exception m_ImpExpPersonException;
		private List<Location> _locationsTransfer;
		private List<Location> _whitelist = new List<Location>();
		private List<LocationReview> _locationsReview = new List<LocationReview>();
		private List<PersonReview> m_PersonChanges = new List<PersonReview>();
		private List<IPerson> m_PersonBlackList = new List<IPerson>();
		private List<IPerson> m_Nodes = new List<IPerson>();
		private DatabaseImportReport m_ReportPersonException;
		private IPerson selectedPerson;
		private IPerson currentPerson;
		private IPerson _markedPerson;
		private IPerson _draggedRecord;
		private TreeNode personTreeView;
		private Timer _showDialogInfoTimer;
		private RecentDocumentsControl _recentFilesControlForRibbon;
		#endregion

		#region controls
		private Timer m_StartupTimer;
		private SplitContainer _mainViewSplitContainer2;
		private SplitContainer _mainSplitContainer;
		private SplitContainer _leftPanelSplitContainer;
		private SplitContainer splitContainerNavigation;
		private Panel _DialogPanel;
		private Panel _logoRestViewPanel;
		private TableLayoutPanel tableLayoutPanel1;
		private TabControl _dialogTabControl;
		private TabPage _personTabPage;
		private TabPage tabTree;
		private TabPage tabNames;
		private TabPage tabMedia;
		private TabPage tabFamily;
		private TabPage tabExtras;
		private TreeView treeViewPersons;
		private TreeView treeViewLocations;
		private ImageList personTreeImageList;
		private ImageList locationTreeImageList;
		private ImageList applicationImageList;
		private DataGridView dgvEgonomy;
		private DataGridViewTextBoxColumn columnPerson;
		private DataGridViewTextBoxColumn columnName;
		private DataGridViewTextBoxColumn LebensDaten;
		private TextBox txtName;
		private TextBox txtFirstName;
		private TextBox txtNotes;
		private TextBox txtTextbausteinAuswahl;
		private Label lblFilter;
		private Label lblEvents;
		private CheckBox chOnfavorites;
		private CheckBox chOnemployee;
		private CheckBox chOndeceased;
		private CheckBox chNotFavorites;
		private CheckBox chNotDeceased;
		private Button cmdShortcutOpenFile;
		private Button cmdShortcutSave;
		private Button cmdShortcutNewPerson;
		private Button cmdShortcutEditPerson;
		private Button cmdShortcutDeletePerson;
		private Button cmdShortcutUndo;
		private Button cmdShortcutRedo;
		private Button cmdShortcutShowMedia;
		private Button cmdShortcutSearchOnPeople;
		private Button cmdForPicError;
		private Button cmdForPicWarning;
		private Button cmdForPicError2;
		private Button cmdForPicWarning2;
		private Button _showNavigationButton;
		private PictureBox picSettings;
		private ContextMenuStrip cmsEgonomy;
		private ContextMenuStrip _personTreeContextMenu;
		private ToolStripMenuItem _selectPersonMenuItem;
		private ToolStripMenuItem _showInGraphicMenuItem;
		private ToolStripMenuItem _deletePersonMenuItem;
		private ToolStripMenuItem _collapseTreeMenuItem;
		private ToolStripMenuItem _expandTreeMenuItem;

		private MenuStrip _menuStrip;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem viewToolStripMenuItem;
		private ToolStripMenuItem navigateToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem newToolStripMenuItem;
		private ToolStripMenuItem openToolStripMenuItem;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem saveAsToolStripMenuItem;
		private ToolStripMenuItem importToolStripMenuItem;
		private ToolStripMenuItem exportToolStripMenuItem;
		private ToolStripMenuItem importVcardFileToolStripMenuItem;
		private ToolStripMenuItem importVcardsFromFolderToolStripMenuItem;
		private ToolStripMenuItem recentFilesToolStripMenuItem;
		private ToolStripMenuItem recentOnlineFilesToolStripMenuItem;
		private ToolStripMenuItem printToolStripMenuItem;
		private ToolStripMenuItem printPreviewToolStripMenuItem;
		private ToolStripMenuItem pageSetupToolStripMenuItem;
		private ToolStripMenuItem settingsToolStripMenuItem;
		private ToolStripMenuItem deleteAllDatariesToolStripMenuItem;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem globaleVeraenderungZuruecknehmenToolStripMenuItem;
		private ToolStripMenuItem globaleVeraenderungWiederholtomenToolStripMenuItem;
		private ToolStripMenuItem cancelToolStripMenuItem;
		private ToolStripMenuItem toggleShowInfoPanelToolStripMenuItem;
		private ToolStripMenuItem toggleShowNavigationTreeToolStripMenuItem;
		private ToolStripMenuItem statsToolStripMenuItem;
		private ToolStripMenuItem clearstatusToolStripMenuItem;
		private ToolStripMenuItem showMenuToolStripMenuItem;
		private ToolStripMenuItem showRibbonToolStripMenuItem;
		private ToolStripMenuItem _showImagesOfSiblingsMenuItem;
		private ToolStripMenuItem navigateHomeToolStripMenuItem;
		private ToolStripMenuItem navigatePrevToolStripMenuItem;
		private ToolStripMenuItem navigateNextToolStripMenuItem;
		private ToolStripMenuItem navigateNextErrorToolStripMenuItem;
		private ToolStripMenuItem navigateNextInfoToolStripMenuItem;
		private ToolStripMenuItem navigateNextWarningToolStripMenuItem;
		private ToolStripMenuItem historyToolStripMenuItem;
		private ToolStripMenuItem backToolStripMenuItem;
		private ToolStripMenuItem forwardToolStripMenuItem;
		private ToolStripMenuItem backOrForwardPersonToolStripMenuItem;
		private ToolStripMenuItem goToPersonalSupportIDToolStripMenuItem;
		private ToolStripMenuItem goToLocationSupportIDToolStripMenuItem;
		private ToolStripMenuItem goToWerkzeugeIDToolStripMenuItem;
		private ToolStripMenuItem goToAdmSupDatIDToolStripMenuItem;
		private ToolStripMenuItem goToCurrentPersonIDToolStripMenuItem;
		private ToolStripMenuItem goToEventsIDToolStripMenuItem;
		private ToolStripMenuItem goToAddressesIDToolStripMenuItem;
		private ToolStripMenuItem goToCurrentLocationIDToolStripMenuItem;
		private ToolStripMenuItem goToCurrentPedigreeIDToolStripMenuItem;
		private ToolStripMenuItem showLocationsOfAllPersonsToolStripMenuItem;
		private ToolStripMenuItem showEventLocationsOfAllPersonsToolStripMenuItem;
		private ToolStripMenuItem helpContentsToolStripMenuItem;
		private ToolStripMenuItem tipsToolStripMenuItem;
		private ToolStripMenuItem helpAboutProfiDataManagerToolStripMenuItem;
		private ToolStripMenuItem profidatamanagerWebsiteToolStripMenuItem;
		private ToolStripMenuItem generationenbaumToolStripMenuItem;
		private ToolStripMenuItem gemCheSchnittstelleToolStripMenuItem;
		private ToolStripMenuItem gemCheSchnittstelleDBNichtVerbundenToolStripMenuItem;
		private ToolStripMenuItem _prevToolStripMenuItem;
		private ToolStripMenuItem _nextToolStripMenuItem;
		private ToolStripMenuItem _maximizeToolStripMenuItem;
		private ToolStripMenuItem menuItemLevel3;
		private ToolStripMenuItem menuItemFavorites;
		private ToolStripMenuItem menuItemEmployees;
		private ToolStripMenuItem menuItemDeceased;
		private ToolStripMenuItem menuItemCurrentPerson;
		private ToolStripMenuItem menuItemErrors;
		private ToolStripMenuItem menuItemWarnings;
		private ToolStripMenuItem menuItemLanguage;
		private ToolStripMenuItem lngDeutsch;
		private ToolStripMenuItem lngEnglisch;
		private ToolStripMenuItem lngUngarisch;
		private ToolStripMenuItem lngPolnisch;
		private ToolStripMenuItem lngHebraeisch;

		private ToolStripContainer _toolstripContainerLeft;
		private ToolStrip _toolstripContainerRight;
		private ToolStrip modulesToolStrip;
		private ToolStrip toolStripMaster;
		private ToolStrip toolStripGeneration;
		private ToolStrip _searchToolStrip;
		private ToolStrip _miMigrationStatus;
		private ToolStripButton newToolStripButton;
		private ToolStripButton openToolStripButton;
		private ToolStripButton tBZuruecknehmen;
		private ToolStripButton tbWiederholen;
		private ToolStripButton tbCancelDlg;
		private ToolStripButton tbOutl;
		private ToolStripButton tbCopy;
		private ToolStripButton tbPaste;
		private ToolStripButton btnNavigateHome;
		private ToolStripButton _btnPrev;
		private ToolStripButton _btnNext;
		private ToolStripButton tsBtnDialogBack;
		private ToolStripButton tsBtnDialogForward;
		private ToolStripMenuItem tsBtnDialogHistory;
		private ToolStripComboBox cboPersonHistory;
		private ToolStripButton tsbGoBack;
		private ToolStripButton tsbHome;
		private ToolStripButton tsbGoForward;
		private ToolStripButton tsbGoExtern;
		private UrlToolStripButton tsbtMiveniaWeb;
		private ToolStripButton tsbtnMigration;
		private ToolStripButton tsbtnDatabaseSettings;
		private ToolStripButton tsbtnBackupGenerations;
		private ToolStripButton tsBtnLanguage;
		private ToolStripButton tsBtnGarbageCollection;
		private ToolStripButton tsBtnBackupRestore;
		private ToolStripButton _btnMarkPerson;
		private ToolStripButton _selectPersonToolStripButton;
		private ToolStripButton previousPerson;
		private ToolStripButton prevBtn;
		private ToolStripButton nextPerson;
		private ToolStripButton nextBtn;
		private ToolStripButton loadPeopleIntoDG;
		private ToolStripButton btnPrevious;
		private ToolStripButton btnSearch;
		private ToolStripButton btnNew;
		private ToolStripButton btnFavorites;

		private StatusStrip statusStrip;
		private ToolStripStatusLabel lblMeldungsanzeige;
		private ToolStripProgressBar statusBarProgress;
		private ToolStripStatusLabel statusBarCancel;
		private ToolStripStatusLabel tsLabelOnline;
		private ToolStripStatusLabel tsLabelOffline;
		private ToolStripStatusLabel tsLblCurrentRoleInRibbon;
		private ToolStripStatusLabel _lblInformation;
		private ToolStripStatusLabel _toolStripLabel3;
		private ToolStripStatusLabel _toolStripLabel4;
		private ToolStripStatusLabel _toolStripLabel5;
		private ToolStripStatusLabel lblOnlineStatus;
		private ToolStripStatusLabel lblFileInfo;
		private ToolStripStatusLabel lblChangedPersons;
		private ToolStripStatusLabel picLngDe;
		private ToolStripStatusLabel picError;
		private ToolStripStatusLabel picWarning;
		private ToolStripStatusLabel picInfo;
		private ToolStripStatusLabel picConnection;
		private ToolStripButton _btnWarnings;
		private ToolStripButton _btnErrors;
		private ToolStripButton _btnDebugInformation;
		private ToolStripButton _btnDebugWarning;
		private ToolStripButton _btnDebugError;
		private ToolStripButton _btnRestMessages;

		private Ribbon _mainRibbon;
		private ApplicationMenu _applicationPage;
		private RibbonTabPage _mainRibbonTab;
		private RibbonTabPage _personRibbonTab;
		private RibbonTabPage _locationsViewRibbonTab;
		private RibbonTabPage _graphicsRibbonTab;
		private RibbonTabPage _administrationRibbonTab;
		private RibbonTabPage ribbonTabCloudDownload;
		private RibbonGroup _groupOnline;
		private RibbonGroup _groupOffline;
		private RibbonGroup _restGroupOnline;
		private RibbonGroup _restGroupOffline;
		private PopupMenu _btnInfoPanelBackMenu;
		private PopupMenu _btnInfoPanelForwardMenu;
		private PopupMenu _restViewBackMenuButton;
		private PopupMenu _restViewForwardMenuButton;
		private PopupMenu _btnLocationNavigatorBackMenu;
		private PopupMenu _btnLocationNavigatorForwardMenu;
		private PopupMenu _btnTabbedViewBackMenu;
		private PopupMenu _btnTabbedViewForwardMenu;
		private Elegant.Ui.Button mapgedcom;
		private Elegant.Ui.Button findPerson;
		private Elegant.Ui.Button editPerson;
		private Elegant.Ui.Button searchOnPeople2;
		private Elegant.Ui.Button editPerson2;
		private Elegant.Ui.Button ribbonButtonSearchOnPeople;
		private Elegant.Ui.Button ribbonButtonExtras;
		private Elegant.Ui.Button ribbonButtonFile;
		private Elegant.Ui.Button ribbonButtonPrevious;
		private Elegant.Ui.Button ribbonButtonPreviousPerson;
		private Elegant.Ui.Button ribbonButtonFirstPerson;
		private Elegant.Ui.Button ribbonButtonLastPerson;
		private Elegant.Ui.Button ribbonButtonLoadPeople;
		private Elegant.Ui.Button ribbonButtonNextPerson;
		private Elegant.Ui.Button ribbonButtonNext;
		private Elegant.Ui.Button ribbonButtonPrev;
		private Elegant.Ui.Button ribbonButtonLevel3;
		private Elegant.Ui.Button ribbonButtonShowAll;
		private Elegant.Ui.Button ribbonButtonFavorites;
		private Elegant.Ui.Button ribbonButtonDeceased;
		private Elegant.Ui.Button ribbonButtonEmployees;
		private Elegant.Ui.Button ribbonButtonCurrentPerson;
		private Elegant.Ui.Button ribbonButtonErrors;
		private Elegant.Ui.Button ribbonButtonWarnings;
		private Elegant.Ui.Button ribbonButtonInfos;
		private Elegant.Ui.Button ribbonButtonLog;
		private Elegant.Ui.Button ribbonButtonChangedPersons;
		private Elegant.Ui.Button ribbonButtonOnline;
		private Elegant.Ui.Button ribbonButtonOffline;
		private Elegant.Ui.Button ribbonButtonLanguage;
		#endregion

		/// <summary>
		/// A tool strip button that carries the web address it stands for.
		/// </summary>
		private sealed class UrlToolStripButton : ToolStripButton
		{
			public string Url { get; set; }
		}

		private static ToolStripMenuItem Item(string text, params ToolStripItem[] items)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text);
			item.DropDownItems.AddRange(items);
			return item;
		}

		private RibbonGroup Group(string text, params Elegant.Ui.Command[] commands)
		{
			RibbonGroup group = new RibbonGroup { Text = text };
			foreach (Elegant.Ui.Command command in commands)
			{
				group.Controls.Add(Entry(command));
			}
			return group;
		}

		/// <summary>
		/// A drop-down button of a ribbon group whose menu holds one entry per command.
		/// </summary>
		private DropDown Menu(string text, params Elegant.Ui.Command[] commands)
		{
			PopupMenu popup = new PopupMenu();
			foreach (Elegant.Ui.Command command in commands)
			{
				popup.Items.Add(Entry(command));
			}
			return new DropDown { Text = text, Popup = popup };
		}

		/// <summary>
		/// The ribbon's button of a command; the steps back and forward through the dialogs, the persons, the web pages and
		/// the locations are split buttons whose arrow opens the history menu OnHistoryChangedIn…View fills.
		/// </summary>
		private Elegant.Ui.Button Entry(Elegant.Ui.Command command)
		{
			PopupMenu history = command == ApplicationCommands.GoPreviousDialog ? _btnTabbedViewBackMenu
				: command == ApplicationCommands.GoNextDialog ? _btnTabbedViewForwardMenu
				: command == ApplicationCommands.GotoPreviousPerson ? _btnInfoPanelBackMenu
				: command == ApplicationCommands.GotoNextPerson ? _btnInfoPanelForwardMenu
				: command == ApplicationCommands.GotoPreviousBrowserPage ? _restViewBackMenuButton
				: command == ApplicationCommands.GotoNextBrowserPage ? _restViewForwardMenuButton
				: command == ApplicationCommands.GotoPreviousLocation ? _btnLocationNavigatorBackMenu
				: command == ApplicationCommands.GotoNextLocation ? _btnLocationNavigatorForwardMenu : null;
			return history == null ? new Elegant.Ui.Button { Text = command.Name, CommandName = command.Name }
				: new SplitButton { Text = command.Name, CommandName = command.Name, Popup = history };
		}

		private void InitializeComponent()
		{
			components = new Container();
			m_StartupTimer = new Timer(components) { Interval = 200, Enabled = true };
			m_StartupTimer.Tick += StartupTimer_Tick;
			personTreeImageList = new ImageList(components) { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
			locationTreeImageList = new ImageList(components) { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
			applicationImageList = new ImageList(components) { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
			// blank placeholders for the missing art: the message icons and the tool images
			foreach (string key in new[] { "error", "warning", "info", "question", ImageKeys.ConnectionToDbBlue, ImageKeys.PfyFile, ImageKeys.JsonFile,
				ImageKeys.GedcomFile, ImageKeys.SettingsDatabase, ImageKeys.RecentFileHistory })
			{
				applicationImageList.Images.Add(key, new Bitmap(16, 16));
			}
			SuspendLayout();

			// menu
			newToolStripMenuItem = new ToolStripMenuItem("Neu");
			openToolStripMenuItem = new ToolStripMenuItem("Öffnen...");
			saveToolStripMenuItem = new ToolStripMenuItem("Speichern");
			saveAsToolStripMenuItem = new ToolStripMenuItem("Speichern unter...");
			importToolStripMenuItem = new ToolStripMenuItem("GEDCOM importieren...");
			exportToolStripMenuItem = new ToolStripMenuItem("GEDCOM exportieren...");
			importVcardFileToolStripMenuItem = new ToolStripMenuItem("vCard importieren...");
			importVcardsFromFolderToolStripMenuItem = new ToolStripMenuItem("vCards aus Ordner importieren...");
			recentFilesToolStripMenuItem = new ToolStripMenuItem("Zuletzt geöffnet");
			recentOnlineFilesToolStripMenuItem = new ToolStripMenuItem("Zuletzt geöffnet (online)");
			printToolStripMenuItem = new ToolStripMenuItem("Drucken");
			printPreviewToolStripMenuItem = new ToolStripMenuItem("Druckvorschau");
			pageSetupToolStripMenuItem = new ToolStripMenuItem("Seite einrichten");
			settingsToolStripMenuItem = new ToolStripMenuItem("Einstellungen");
			deleteAllDatariesToolStripMenuItem = new ToolStripMenuItem("Bilddatenbank leeren");
			deleteAllDatariesToolStripMenuItem.Click += deleteAllDatariesToolStripMenuItem_Click;
			exitToolStripMenuItem = new ToolStripMenuItem("Beenden");
			fileToolStripMenuItem = Item("Datei", newToolStripMenuItem, openToolStripMenuItem, saveToolStripMenuItem, saveAsToolStripMenuItem,
				new ToolStripSeparator(), importToolStripMenuItem, exportToolStripMenuItem, importVcardFileToolStripMenuItem, importVcardsFromFolderToolStripMenuItem,
				new ToolStripSeparator(), printToolStripMenuItem, printPreviewToolStripMenuItem, pageSetupToolStripMenuItem,
				new ToolStripSeparator(), settingsToolStripMenuItem, deleteAllDatariesToolStripMenuItem, new ToolStripSeparator(), exitToolStripMenuItem);
			globaleVeraenderungZuruecknehmenToolStripMenuItem = new ToolStripMenuItem("Rückgängig");
			globaleVeraenderungWiederholtomenToolStripMenuItem = new ToolStripMenuItem("Wiederholen");
			cancelToolStripMenuItem = new ToolStripMenuItem("Änderungen verwerfen");
			editToolStripMenuItem = Item("Bearbeiten", globaleVeraenderungZuruecknehmenToolStripMenuItem, globaleVeraenderungWiederholtomenToolStripMenuItem, cancelToolStripMenuItem);
			toggleShowInfoPanelToolStripMenuItem = new ToolStripMenuItem("Infobereich") { Checked = true };
			toggleShowNavigationTreeToolStripMenuItem = new ToolStripMenuItem("Navigationsbaum") { Checked = true };
			statsToolStripMenuItem = new ToolStripMenuItem("Statusmeldungen anzeigen");
			clearstatusToolStripMenuItem = new ToolStripMenuItem("Statusmeldungen löschen");
			showMenuToolStripMenuItem = new ToolStripMenuItem("Menü und Werkzeugleiste");
			showRibbonToolStripMenuItem = new ToolStripMenuItem("Menüband");
			_showImagesOfSiblingsMenuItem = new ToolStripMenuItem("Bilder von Geschwistern") { CheckOnClick = true, Checked = true };
			_maximizeToolStripMenuItem = new ToolStripMenuItem("Infobereich vergrößert") { Checked = true };
			viewToolStripMenuItem = Item("Ansicht", toggleShowInfoPanelToolStripMenuItem, toggleShowNavigationTreeToolStripMenuItem, _maximizeToolStripMenuItem,
				new ToolStripSeparator(), statsToolStripMenuItem, clearstatusToolStripMenuItem, new ToolStripSeparator(), showMenuToolStripMenuItem, showRibbonToolStripMenuItem, _showImagesOfSiblingsMenuItem);
			navigateHomeToolStripMenuItem = new ToolStripMenuItem("Startseite");
			navigatePrevToolStripMenuItem = new ToolStripMenuItem("Zurück");
			navigateNextToolStripMenuItem = new ToolStripMenuItem("Vorwärts");
			_prevToolStripMenuItem = navigatePrevToolStripMenuItem;
			_nextToolStripMenuItem = navigateNextToolStripMenuItem;
			navigateNextErrorToolStripMenuItem = new ToolStripMenuItem("Nächster Fehler");
			navigateNextInfoToolStripMenuItem = new ToolStripMenuItem("Nächster Hinweis");
			navigateNextWarningToolStripMenuItem = new ToolStripMenuItem("Nächste Warnung");
			historyToolStripMenuItem = new ToolStripMenuItem("Verlauf");
			backToolStripMenuItem = new ToolStripMenuItem("Vorige Person");
			forwardToolStripMenuItem = new ToolStripMenuItem("Nächste Person");
			backOrForwardPersonToolStripMenuItem = new ToolStripMenuItem("Personenverlauf");
			backToolStripMenuItem.Click += (sender, e) => GotoPersonInHistory(Kommando.INFO_PANEL_NAVIGATION_BACK, 1);
			forwardToolStripMenuItem.Click += (sender, e) => GotoPersonInHistory(Kommando.INFO_PANEL_NAVIGATION_FORWARD, 1);
			goToPersonalSupportIDToolStripMenuItem = new ToolStripMenuItem("Personen");
			goToLocationSupportIDToolStripMenuItem = new ToolStripMenuItem("Orte");
			goToWerkzeugeIDToolStripMenuItem = new ToolStripMenuItem("Werkzeuge");
			goToAdmSupDatIDToolStripMenuItem = new ToolStripMenuItem("Verwaltung");
			goToCurrentPersonIDToolStripMenuItem = new ToolStripMenuItem("Aktuelle Person");
			goToEventsIDToolStripMenuItem = new ToolStripMenuItem("Ereignisse der Person");
			goToAddressesIDToolStripMenuItem = new ToolStripMenuItem("Adressen der Person");
			goToCurrentLocationIDToolStripMenuItem = new ToolStripMenuItem("Aktueller Ort");
			goToCurrentPedigreeIDToolStripMenuItem = new ToolStripMenuItem("Stammbaum");
			showLocationsOfAllPersonsToolStripMenuItem = new ToolStripMenuItem("Wohnorte aller Personen");
			showEventLocationsOfAllPersonsToolStripMenuItem = new ToolStripMenuItem("Ereignisorte aller Personen");
			navigateToolStripMenuItem = Item("Gehe zu", navigateHomeToolStripMenuItem, navigatePrevToolStripMenuItem, navigateNextToolStripMenuItem,
				new ToolStripSeparator(), navigateNextErrorToolStripMenuItem, navigateNextWarningToolStripMenuItem, navigateNextInfoToolStripMenuItem,
				new ToolStripSeparator(), historyToolStripMenuItem, backToolStripMenuItem, forwardToolStripMenuItem, backOrForwardPersonToolStripMenuItem,
				new ToolStripSeparator(), goToPersonalSupportIDToolStripMenuItem, goToLocationSupportIDToolStripMenuItem, goToWerkzeugeIDToolStripMenuItem,
				goToAdmSupDatIDToolStripMenuItem, goToCurrentPersonIDToolStripMenuItem, goToEventsIDToolStripMenuItem, goToAddressesIDToolStripMenuItem,
				goToCurrentLocationIDToolStripMenuItem, goToCurrentPedigreeIDToolStripMenuItem, new ToolStripSeparator(),
				showLocationsOfAllPersonsToolStripMenuItem, showEventLocationsOfAllPersonsToolStripMenuItem);
			helpContentsToolStripMenuItem = new ToolStripMenuItem("Hilfe");
			tipsToolStripMenuItem = new ToolStripMenuItem("Tipps");
			helpAboutProfiDataManagerToolStripMenuItem = new ToolStripMenuItem("Info");
			profidatamanagerWebsiteToolStripMenuItem = new ToolStripMenuItem("Webseite");
			helpToolStripMenuItem = Item("Hilfe", helpContentsToolStripMenuItem, tipsToolStripMenuItem, helpAboutProfiDataManagerToolStripMenuItem, profidatamanagerWebsiteToolStripMenuItem);
			generationenbaumToolStripMenuItem = new ToolStripMenuItem();
			gemCheSchnittstelleToolStripMenuItem = new ToolStripMenuItem();
			gemCheSchnittstelleDBNichtVerbundenToolStripMenuItem = new ToolStripMenuItem();
			menuItemLevel3 = new ToolStripMenuItem();
			menuItemFavorites = new ToolStripMenuItem();
			menuItemEmployees = new ToolStripMenuItem();
			menuItemDeceased = new ToolStripMenuItem();
			menuItemCurrentPerson = new ToolStripMenuItem();
			menuItemErrors = new ToolStripMenuItem();
			menuItemWarnings = new ToolStripMenuItem();
			lngDeutsch = new ToolStripMenuItem("Deutsch");
			lngEnglisch = new ToolStripMenuItem("English");
			lngUngarisch = new ToolStripMenuItem("Magyar");
			lngPolnisch = new ToolStripMenuItem("Polski");
			lngHebraeisch = new ToolStripMenuItem("Ivrit");
			lngDeutsch.Click += LngDeutsch_Click;
			lngEnglisch.Click += LngEnglisch_Click;
			lngUngarisch.Click += LngUngarisch_Click;
			lngPolnisch.Click += LngPolnisch_Click;
			lngHebraeisch.Click += LngHebraeisch_Click;
			menuItemLanguage = Item("Sprache", lngDeutsch, lngEnglisch, lngUngarisch, lngPolnisch, lngHebraeisch);
			_menuStrip = new MenuStrip { Visible = false };
			_menuStrip.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, editToolStripMenuItem, viewToolStripMenuItem, navigateToolStripMenuItem, menuItemLanguage, helpToolStripMenuItem });

			// tool bar, shown with the menu instead of the ribbon
			newToolStripButton = new ToolStripButton("Neu");
			openToolStripButton = new ToolStripButton("Öffnen");
			tBZuruecknehmen = new ToolStripButton("Rückgängig");
			tbWiederholen = new ToolStripButton("Wiederholen");
			tbCancelDlg = new ToolStripButton("Verwerfen");
			tbOutl = new ToolStripButton("Ausschneiden");
			tbCopy = new ToolStripButton("Kopieren");
			tbPaste = new ToolStripButton("Einfügen");
			btnNavigateHome = new ToolStripButton("Start");
			_btnPrev = new ToolStripButton("<");
			_btnNext = new ToolStripButton(">");
			tsBtnDialogBack = new ToolStripButton("Voriger Dialog");
			tsBtnDialogForward = new ToolStripButton("Nächster Dialog");
			tsBtnDialogHistory = new ToolStripMenuItem("Verlauf");
			cboPersonHistory = new ToolStripComboBox();
			cboPersonHistory.ComboBox.SelectionChangeCommitted += (sender, e) => ((ToolStripItem)cboPersonHistory.SelectedItem).PerformClick();
			tsbGoBack = new ToolStripButton("Web zurück");
			tsbHome = new ToolStripButton("Web Start");
			tsbGoForward = new ToolStripButton("Web vor");
			tsbGoExtern = new ToolStripButton("Extern");
			tsbtMiveniaWeb = new UrlToolStripButton { Url = CommonValues.MIVENIA_WEB_HP, Visible = false };
			_toolstripContainerRight = new ToolStrip();
			_toolstripContainerRight.Items.AddRange(new ToolStripItem[] { newToolStripButton, openToolStripButton, new ToolStripSeparator(), tBZuruecknehmen, tbWiederholen,
				tbCancelDlg, new ToolStripSeparator(), tbOutl, tbCopy, tbPaste, new ToolStripSeparator(), btnNavigateHome, _btnPrev, _btnNext, tsBtnDialogBack, tsBtnDialogForward,
				tsBtnDialogHistory, cboPersonHistory, new ToolStripSeparator(), tsbGoBack, tsbHome, tsbGoForward, tsbGoExtern, tsbtMiveniaWeb });
			_toolstripContainerLeft = new ToolStripContainer { Visible = false };
			tsbtnMigration = new ToolStripButton("Datenbank");
			tsbtnDatabaseSettings = new ToolStripButton("Datenbankeinstellungen");
			tsbtnBackupGenerations = new ToolStripButton("Sicherungen");
			tsBtnLanguage = new ToolStripButton("Sprache");
			tsBtnGarbageCollection = new ToolStripButton("Aufräumen");
			tsBtnBackupRestore = new ToolStripButton("Wiederherstellen");
			modulesToolStrip = new ToolStrip();
			modulesToolStrip.Items.AddRange(new ToolStripItem[] { tsbtnMigration, tsbtnDatabaseSettings, tsbtnBackupGenerations, tsBtnLanguage, tsBtnGarbageCollection, tsBtnBackupRestore });
			toolStripMaster = new ToolStrip();
			toolStripGeneration = new ToolStrip();
			_searchToolStrip = new ToolStrip();
			_miMigrationStatus = new ToolStrip();
			_btnMarkPerson = new ToolStripButton();
			_selectPersonToolStripButton = new ToolStripButton();
			previousPerson = new ToolStripButton();
			prevBtn = new ToolStripButton();
			nextPerson = new ToolStripButton();
			nextBtn = new ToolStripButton();
			loadPeopleIntoDG = new ToolStripButton();
			btnPrevious = new ToolStripButton();
			btnSearch = new ToolStripButton();
			btnNew = new ToolStripButton();
			btnFavorites = new ToolStripButton();

			// ribbon
			_btnInfoPanelBackMenu = new PopupMenu();
			_btnInfoPanelForwardMenu = new PopupMenu();
			_btnTabbedViewBackMenu = new PopupMenu();
			_btnTabbedViewForwardMenu = new PopupMenu();
			_restViewBackMenuButton = new PopupMenu();
			_restViewForwardMenuButton = new PopupMenu();
			_btnLocationNavigatorBackMenu = new PopupMenu();
			_btnLocationNavigatorForwardMenu = new PopupMenu();
			_applicationPage = new ApplicationMenu();
			_applicationPage.Items.Add(new Elegant.Ui.Button { Text = ApplicationCommands.ExitApplication.Name, CommandName = ApplicationCommands.ExitApplication.Name });
			_mainRibbonTab = new RibbonTabPage { Text = "Start", Name = "RibbonTabStart" };
			_mainRibbonTab.Controls.Add(Group("Zwischenablage", ApplicationCommands.ClipboardCut, ApplicationCommands.ClipboardCopy, ApplicationCommands.ClipboardPaste));
			_mainRibbonTab.Controls.Add(Group("Datei", ApplicationCommands.NewProject, ApplicationCommands.Openfile, ApplicationCommands.SaveChanges, ApplicationCommands.SaveChangesAs,
				ApplicationCommands.ImportFile, ApplicationCommands.ExportFile, ApplicationCommands.ImportVcfFile, ApplicationCommands.ImportVcfFolder));
			_mainRibbonTab.Controls.Add(Group("Drucken", ApplicationCommands.PrintDocument, ApplicationCommands.PrintPreview, ApplicationCommands.PrintPageSetup));
			_mainRibbonTab.Controls.Add(Group("Bearbeiten", ApplicationCommands.UndoChanges, ApplicationCommands.RedoChanges, ApplicationCommands.CancelChanges));
			_mainRibbonTab.Controls.Add(Group("Navigation", ApplicationCommands.GoHomeDialog, ApplicationCommands.GoPreviousDialog, ApplicationCommands.GoNextDialog,
				ApplicationCommands.GoNextError, ApplicationCommands.GoNextWarning, ApplicationCommands.GoNextInfo));
			_personRibbonTab = new RibbonTabPage { Text = "Personen", Name = "RibbonTabPersons" };
			_personRibbonTab.Controls.Add(Group("Personen", ApplicationCommands.GotoPersonManagement, ApplicationCommands.SearchPerson, ApplicationCommands.ImportPersons, ApplicationCommands.PersistAllPersons));
			RibbonGroup personGroup = Group("Person", ApplicationCommands.CreateNewPerson, ApplicationCommands.DeleteCurrentPerson, ApplicationCommands.ShowPersonInGraphics);
			personGroup.Controls.Add(Menu("Hinzufügen", ApplicationCommands.CreateNewEvent, ApplicationCommands.CreateNewAddress, ApplicationCommands.AddNewContact, ApplicationCommands.AddRelative));
			personGroup.Controls.Add(Menu("Gehe zu", ApplicationCommands.GotoPersonDialog, ApplicationCommands.GotoPersonDialogEvent, ApplicationCommands.GotoPersonDialogAddress,
				ApplicationCommands.ShowPersonManagement, ApplicationCommands.GotoStammhalter, ApplicationCommands.GotoPreviousPerson, ApplicationCommands.GotoNextPerson));
			personGroup.Controls.Add(Menu("Liste", ApplicationCommands.ShowPersonList, ApplicationCommands.GotoFirstPersonInList, ApplicationCommands.GotoPreviousPersonInList,
				ApplicationCommands.GotoNextPersonInList, ApplicationCommands.GotoLastPersonInList));
			_personRibbonTab.Controls.Add(personGroup);
			RibbonGroup imageGroup = Group("Bilder");
			imageGroup.Controls.Add(Menu("Personenbild", ApplicationCommands.AddImageForPerson, ApplicationCommands.RemoveImageFromPerson, ApplicationCommands.CutImageOfPerson,
				ApplicationCommands.CutResetImageOfPerson, ApplicationCommands.RotateImageOfPersonLeft, ApplicationCommands.RotateImageOfPersonRight));
			imageGroup.Controls.Add(Menu("Ereignisbild", ApplicationCommands.AddEventImage, ApplicationCommands.RemoveEventImage, ApplicationCommands.CutEventImage,
				ApplicationCommands.CutResetImageOfEvent, ApplicationCommands.RotateImageOfEventLeft, ApplicationCommands.RotateImageOfEventRight));
			imageGroup.Controls.Add(Menu("Adressbild", ApplicationCommands.AddAdressImage, ApplicationCommands.RemoveAdressImage, ApplicationCommands.CutAdressImage,
				ApplicationCommands.CutResetImageOfAdress, ApplicationCommands.RotateImageOfAdressLeft, ApplicationCommands.RotateImageOfAdressRight));
			_personRibbonTab.Controls.Add(imageGroup);
			_personRibbonTab.Controls.Add(Group("Prüfung", ApplicationCommands.ValidatePersons, ApplicationCommands.ShowValidationResultList, ApplicationCommands.ShowValidationRules,
				ApplicationCommands.AcceptValidationRules));
			RibbonGroup mapGroup = Group("Karte", ApplicationCommands.ShowLocationsOfAllPersons, ApplicationCommands.ShowEventLocationsOfAllPersons);
			mapGroup.Controls.Add(Menu("Auf der Karte", ApplicationCommands.ShowAllAddressesOnMap, ApplicationCommands.ShowAllEventlocationsOnMap));
			_personRibbonTab.Controls.Add(mapGroup);
			_locationsViewRibbonTab = new RibbonTabPage { Text = "Orte", Name = "RibbonTabLocations" };
			_locationsViewRibbonTab.Controls.Add(Group("Orte", ApplicationCommands.GotoLocationManagement, ApplicationCommands.ImportLocations, ApplicationCommands.PersistAllLocations));
			_locationsViewRibbonTab.Controls.Add(Group("Ort", ApplicationCommands.CreateNewLocation, ApplicationCommands.ShowLocationList, ApplicationCommands.ShowLocationOnMap,
				ApplicationCommands.GotoPreviousLocation, ApplicationCommands.GotoNextLocation, ApplicationCommands.GeocodeLocation, ApplicationCommands.RadiusSearchLocation));
			_locationsViewRibbonTab.Controls.Add(Group("Liste", ApplicationCommands.GotoFirstLocationInList, ApplicationCommands.GotoPreviousLocationInList,
				ApplicationCommands.GotoNextLocationInList, ApplicationCommands.GotoLastLocationInList));
			_graphicsRibbonTab = new RibbonTabPage { Text = "Grafik", Name = "RibbonTabGraphics" };
			_graphicsRibbonTab.Controls.Add(Group("Grafik", ApplicationCommands.GrafixGotoCurrentGrafix, ApplicationCommands.ShowPersonInGraphics, ApplicationCommands.GrafixDeleteAll,
				ApplicationCommands.GrafixExportAsImage, ApplicationCommands.GrafixExportAsVector));
			_graphicsRibbonTab.Controls.Add(Group("Ansicht", ApplicationCommands.GrafixZoomIn, ApplicationCommands.GrafixZoomOut, ApplicationCommands.GrafixZoomAll, ApplicationCommands.GrafixZoomOrig,
				ApplicationCommands.GrafixShowRaster));
			_graphicsRibbonTab.Controls.Add(Group("Layout", ApplicationCommands.GrafixLayoutTreeNorth, ApplicationCommands.GrafixLayoutTreeEast, ApplicationCommands.GrafixLayoutTreeSouth,
				ApplicationCommands.GrafixLayoutTreeWest, ApplicationCommands.GrafixLayoutTreeHorizontal, ApplicationCommands.GrafixLayoutTreeOrthogonal, ApplicationCommands.GrafixLayoutTreeRadial));
			RibbonGroup arrangeGroup = Group("Anordnen", ApplicationCommands.GrafixGroupObjects, ApplicationCommands.GrafixObjectUngroup, ApplicationCommands.GrafixObjectShrink,
				ApplicationCommands.GrafixObjectEnlarge);
			arrangeGroup.Controls.Add(Menu("Ausrichten", ApplicationCommands.GrafixAlignLeft, ApplicationCommands.GrafixAlignRight, ApplicationCommands.GrafixAlignTop,
				ApplicationCommands.GrafixAlignBottom, ApplicationCommands.GrafixAlignCentererdHorizontal, ApplicationCommands.GrafixAlignCenteredVertical));
			arrangeGroup.Controls.Add(Menu("Reihenfolge", ApplicationCommands.GrafixOrderFront, ApplicationCommands.GrafixOrderForward, ApplicationCommands.GrafixOrderBackward,
				ApplicationCommands.GrafixOrderBack));
			_graphicsRibbonTab.Controls.Add(arrangeGroup);
			_administrationRibbonTab = new RibbonTabPage { Text = "Verwaltung", Name = "RibbonTabAdministration" };
			_administrationRibbonTab.Controls.Add(Group("Bereiche", ApplicationCommands.GotoToolsManagement, ApplicationCommands.GotoAdminsitrationManagement, ApplicationCommands.EditSettings));
			_administrationRibbonTab.Controls.Add(Group("Bilder", ApplicationCommands.ShowAllProjectImages, ApplicationCommands.CleanupProjectImages));
			_administrationRibbonTab.Controls.Add(Group("Lexikon", ApplicationCommands.LookupWordInLexikon));
			_administrationRibbonTab.Controls.Add(Group("Ansicht", ApplicationCommands.ToggleShowNavigationTree, ApplicationCommands.ToggleShowInfoPanel,
				ApplicationCommands.ShowStatusMessages, ApplicationCommands.DeleteStatusMessages, ApplicationCommands.ShowNormalMenuAndToolbar));
			_administrationRibbonTab.Controls.Add(Group("Hilfe", ApplicationCommands.ShowOnlineHelp, ApplicationCommands.ShowApplicationTipps, ApplicationCommands.ShowAboutDialog));
			_restGroupOnline = Group("Web", ApplicationCommands.GotoMiveniaWebsite, ApplicationCommands.GotoHomeBrowserPage, ApplicationCommands.GotoPreviousBrowserPage,
				ApplicationCommands.GotoNextBrowserPage, ApplicationCommands.OpenInExternalBrowser);
			_restGroupOffline = new RibbonGroup { Text = "Offline", Visible = false };
			_administrationRibbonTab.Controls.Add(_restGroupOnline);
			_administrationRibbonTab.Controls.Add(_restGroupOffline);
			ribbonTabCloudDownload = new RibbonTabPage { Text = "Bilddatenbank", Name = "RibbonTabPictureDatabase" };
			_groupOnline = new RibbonGroup { Text = "Verbunden", Visible = false };
			_groupOffline = new RibbonGroup { Text = "Nicht verbunden" };
			ribbonTabCloudDownload.Controls.Add(_groupOnline);
			ribbonTabCloudDownload.Controls.Add(_groupOffline);
			_mainRibbon = new Ribbon { Dock = DockStyle.Top, Height = 116, Text = "Datei", ApplicationButtonPopup = _applicationPage };
			_mainRibbon.Controls.Add(_mainRibbonTab);
			_mainRibbon.Controls.Add(_personRibbonTab);
			_mainRibbon.Controls.Add(_locationsViewRibbonTab);
			_mainRibbon.Controls.Add(_graphicsRibbonTab);
			_mainRibbon.Controls.Add(_administrationRibbonTab);
			_mainRibbon.Controls.Add(ribbonTabCloudDownload);
			mapgedcom = new Elegant.Ui.Button();
			findPerson = new Elegant.Ui.Button();
			editPerson = new Elegant.Ui.Button();
			searchOnPeople2 = new Elegant.Ui.Button();
			editPerson2 = new Elegant.Ui.Button();
			ribbonButtonSearchOnPeople = new Elegant.Ui.Button();
			ribbonButtonExtras = new Elegant.Ui.Button();
			ribbonButtonFile = new Elegant.Ui.Button();
			ribbonButtonPrevious = new Elegant.Ui.Button();
			ribbonButtonPreviousPerson = new Elegant.Ui.Button();
			ribbonButtonFirstPerson = new Elegant.Ui.Button();
			ribbonButtonLastPerson = new Elegant.Ui.Button();
			ribbonButtonLoadPeople = new Elegant.Ui.Button();
			ribbonButtonNextPerson = new Elegant.Ui.Button();
			ribbonButtonNext = new Elegant.Ui.Button();
			ribbonButtonPrev = new Elegant.Ui.Button();
			ribbonButtonLevel3 = new Elegant.Ui.Button();
			ribbonButtonShowAll = new Elegant.Ui.Button();
			ribbonButtonFavorites = new Elegant.Ui.Button();
			ribbonButtonDeceased = new Elegant.Ui.Button();
			ribbonButtonEmployees = new Elegant.Ui.Button();
			ribbonButtonCurrentPerson = new Elegant.Ui.Button();
			ribbonButtonErrors = new Elegant.Ui.Button();
			ribbonButtonWarnings = new Elegant.Ui.Button();
			ribbonButtonInfos = new Elegant.Ui.Button();
			ribbonButtonLog = new Elegant.Ui.Button();
			ribbonButtonChangedPersons = new Elegant.Ui.Button();
			ribbonButtonOnline = new Elegant.Ui.Button();
			ribbonButtonOffline = new Elegant.Ui.Button();
			ribbonButtonLanguage = new Elegant.Ui.Button();

			// navigation: person and location trees, person search
			treeViewPersons = new TreeView { Dock = DockStyle.Fill, ImageList = personTreeImageList, HideSelection = false };
			treeViewLocations = new TreeView { Dock = DockStyle.Fill, ImageList = locationTreeImageList, HideSelection = false };
			_selectPersonMenuItem = new ToolStripMenuItem("Person wählen");
			_showInGraphicMenuItem = new ToolStripMenuItem("In der Grafik zeigen");
			_deletePersonMenuItem = new ToolStripMenuItem("Person löschen");
			_collapseTreeMenuItem = new ToolStripMenuItem("Zuklappen");
			_expandTreeMenuItem = new ToolStripMenuItem("Aufklappen");
			_selectPersonMenuItem.Click += RadFollowCurrentPerson_Click;
			_showInGraphicMenuItem.Click += RadFollowCurrentPerson_Layout;
			_deletePersonMenuItem.Click += RadFollowCurrentPerson_MouseMove;
			_collapseTreeMenuItem.Click += CollapseTreeThatShowsPersons;
			_expandTreeMenuItem.Click += ExpandTreeThatShowsPersons;
			_personTreeContextMenu = new ContextMenuStrip(components);
			_personTreeContextMenu.Items.AddRange(new ToolStripItem[] { _selectPersonMenuItem, _showInGraphicMenuItem, _deletePersonMenuItem, _collapseTreeMenuItem, _expandTreeMenuItem });
			treeViewPersons.MouseClick += OnNavTreeMouseClick;
			treeViewPersons.MouseDown += OnNavTreeMouseDown;
			treeViewPersons.AfterSelect += OntvPersons_AfterSelect;
			treeViewLocations.AfterSelect += OntvPersons_AfterSelect;
			_personTabPage = new TabPage("Personen");
			_personTabPage.Controls.Add(treeViewPersons);
			tabTree = new TabPage("Orte");
			tabTree.Controls.Add(treeViewLocations);
			lblFilter = new Label { Text = "Nachname, Vorname, Notizen", Dock = DockStyle.Top, AutoSize = true };
			txtName = new TextBox { Dock = DockStyle.Top };
			txtFirstName = new TextBox { Dock = DockStyle.Top };
			txtNotes = new TextBox { Dock = DockStyle.Top };
			columnPerson = new DataGridViewTextBoxColumn { HeaderText = "Person", DataPropertyName = "Rufname" };
			columnName = new DataGridViewTextBoxColumn { HeaderText = "Name", DataPropertyName = "Nachname" };
			LebensDaten = new DataGridViewTextBoxColumn { HeaderText = "Lebensdaten", DataPropertyName = "Name" };
			dgvEgonomy = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, ReadOnly = true, AutoGenerateColumns = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false, MultiSelect = false };
			dgvEgonomy.Columns.AddRange(new DataGridViewColumn[] { columnPerson, columnName, LebensDaten });
			cmsEgonomy = new ContextMenuStrip(components);
			cmsEgonomy.Items.Add(new ToolStripMenuItem("Person wählen", null, OndgvEgonomy_CellDoubleClick));
			tabNames = new TabPage("Suche");
			tabNames.Controls.Add(dgvEgonomy);
			tabNames.Controls.Add(txtNotes);
			tabNames.Controls.Add(txtFirstName);
			tabNames.Controls.Add(txtName);
			tabNames.Controls.Add(lblFilter);
			tabMedia = new TabPage();
			tabFamily = new TabPage();
			tabExtras = new TabPage();
			_dialogTabControl = new TabControl { Dock = DockStyle.Fill };
			_dialogTabControl.TabPages.AddRange(new[] { _personTabPage, tabTree, tabNames });
			lblEvents = new Label();
			chOnfavorites = new CheckBox();
			chOnfavorites.CheckedChanged += ButtonToFilterAll_CheckedChanged;
			chOnemployee = new CheckBox();
			chOndeceased = new CheckBox();
			chNotFavorites = new CheckBox();
			chNotDeceased = new CheckBox();
			txtTextbausteinAuswahl = new TextBox();
			cmdShortcutOpenFile = new Button();
			cmdShortcutSave = new Button();
			cmdShortcutNewPerson = new Button();
			cmdShortcutEditPerson = new Button();
			cmdShortcutDeletePerson = new Button();
			cmdShortcutUndo = new Button();
			cmdShortcutRedo = new Button();
			cmdShortcutShowMedia = new Button();
			cmdShortcutSearchOnPeople = new Button();
			cmdForPicError = new Button();
			cmdForPicWarning = new Button();
			cmdForPicError2 = new Button();
			cmdForPicWarning2 = new Button();
			_showNavigationButton = new Button { Text = "Navigation", Visible = false };
			_showNavigationButton.Click += OnShowNavigationClick;
			picSettings = new PictureBox();
			tableLayoutPanel1 = new TableLayoutPanel();
			_logoRestViewPanel = new Panel();
			splitContainerNavigation = new SplitContainer { Size = new Size(300, 400) };

			// dialog area
			_DialogPanel = new Panel { Dock = DockStyle.Fill, BackColor = SystemColors.Window };
			_leftPanelSplitContainer = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Size = new Size(300, 720) };
			_leftPanelSplitContainer.SplitterDistance = 260;
			_leftPanelSplitContainer.Panel2.Controls.Add(_dialogTabControl);
			_mainSplitContainer = new SplitContainer { Dock = DockStyle.Fill, Size = new Size(1272, 720) };
			_mainSplitContainer.SplitterDistance = 300;
			_mainSplitContainer.Panel1.Controls.Add(_leftPanelSplitContainer);
			_mainSplitContainer.Panel1.Controls.Add(_showNavigationButton);
			_mainSplitContainer.Panel2.Controls.Add(_DialogPanel);
			_mainSplitContainer.SplitterMoved += ContainerMainSplitterMoved;
			_mainViewSplitContainer2 = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel1,
				IsSplitterFixed = true, Size = new Size(1272, 840) };
			_mainViewSplitContainer2.SplitterDistance = _mainRibbon.Height;
			_mainViewSplitContainer2.Panel1.Controls.Add(_mainRibbon);
			_mainViewSplitContainer2.Panel2.Controls.Add(_mainSplitContainer);

			// status bar
			lblMeldungsanzeige = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
			lblMeldungsanzeige.DoubleClick += OnsttxtMessageRight_DoubleClick;
			statusBarProgress = new ToolStripProgressBar { Visible = false };
			statusBarCancel = new ToolStripStatusLabel("Abbrechen") { Visible = false, IsLink = true };
			tsLabelOnline = new ToolStripStatusLabel("Online");
			tsLabelOffline = new ToolStripStatusLabel("Offline");
			tsLblCurrentRoleInRibbon = new ToolStripStatusLabel();
			_lblInformation = new ToolStripStatusLabel("Hinweise");
			_toolStripLabel3 = new ToolStripStatusLabel { Visible = false };
			_toolStripLabel4 = new ToolStripStatusLabel { Visible = false };
			_toolStripLabel5 = new ToolStripStatusLabel { Visible = false };
			lblOnlineStatus = new ToolStripStatusLabel { Visible = false };
			lblFileInfo = new ToolStripStatusLabel { Visible = false };
			lblChangedPersons = new ToolStripStatusLabel { Visible = false };
			picLngDe = new ToolStripStatusLabel { Visible = false };
			picError = new ToolStripStatusLabel { Visible = false };
			picWarning = new ToolStripStatusLabel { Visible = false };
			picInfo = new ToolStripStatusLabel { Visible = false };
			picConnection = new ToolStripStatusLabel { Visible = false };
			_btnWarnings = new ToolStripButton("Warnungen") { Visible = false };
			_btnErrors = new ToolStripButton("Fehler") { Visible = false };
			_btnDebugInformation = new ToolStripButton("Protokoll") { Visible = false };
			_btnDebugWarning = new ToolStripButton("Protokoll: Warnungen") { Visible = false };
			_btnDebugError = new ToolStripButton("Protokoll: Fehler") { Visible = false };
			_btnRestMessages = new ToolStripButton("Meldungen") { Visible = false };
			_btnWarnings.Click += navigationNextWarningEventHandler;
			_btnErrors.Click += navigationNextErrorEventHandler;
			statusStrip = new StatusStrip();
			statusStrip.Items.AddRange(new ToolStripItem[] { lblMeldungsanzeige, _lblInformation, _btnWarnings, _btnErrors, _btnDebugInformation, _btnDebugWarning,
				_btnDebugError, _btnRestMessages, _toolStripLabel3, _toolStripLabel4, _toolStripLabel5, lblOnlineStatus, lblFileInfo, lblChangedPersons, picLngDe,
				picError, picWarning, picInfo, picConnection, tsLabelOnline, tsLabelOffline, tsLblCurrentRoleInRibbon, statusBarProgress, statusBarCancel });

			// form
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(1272, 860);
			Controls.Add(_mainViewSplitContainer2);
			Controls.Add(statusStrip);
			MainMenuStrip = _menuStrip;
			Name = "Hauptdialog";
			Text = "Familienstammbaum";
			StartPosition = FormStartPosition.CenterScreen;
			AllowDrop = true;
			DragEnter += OnDragEnter;
			DragDrop += OnDragDrop;
			Activated += Hauptdialog_Activated;
			Load += Hauptdialog_FormLoad;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
