/*
 * Builds the family application's startup wiring. It registers each dialog class with the
 * DialogManager under a name from DialogConstants. It creates the business services (settings DTO,
 * person status facility, rules engine, thesaurus, name machine) and the technical services
 * (resources, command adapters, authorization, persisted settings, logging) as root services. It
 * registers the person, location, map, progress, browser and lexicon services on MainDialog.
 * RegistrerDialogServices reads the icon list, navigation, status bar and MainDialog properties,
 * so these must be set before it runs. Database connection changes from Core are forwarded through
 * this class's own event and cached in IsDbConnected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.core;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.relations;
using com.mivenia.family.businessobjects.rules;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.businessobjects.status;
using com.mivenia.family.dialog.management;
using com.mivenia.family.files;
using com.mivenia.family.interfaces;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.thesaurus;
using com.mivenia.framework.gui.command.adapter;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.Interfaces;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.family.dialog.anwendungsdialog.administration;
using com.mivenia.family.dialog.anwendungsdialog.author;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.dialog.anwendungsdialog.person.grafic;
using com.mivenia.family.dialog.anwendungsdialog.person.list;
using com.mivenia.family.dialog.anwendungsdialog.person.rules;
using com.mivenia.family.dialog.anwendungsdialog.tools;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.ressource;
using com.mivenia.family.service.navigation;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.family.application
{
    /// <summary>
    /// Overrides the startup hooks of the framework Application base class. Each Registrer override
    /// calls its base implementation first and then adds this application's services.
    /// </summary>
    public class DallaNorApplication: Application
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(DallaNorApplication));

        /// <summary>
        /// Name keys shared by dialog registration in InitDialogFactory and by the dialog switches
        /// in SelectPerson and SelectLocation. Changing a value changes the key that every user of
        /// the constant registers or requests.
        /// </summary>
        public static class DialogConstants
        {
            public const string Default = "Default";
            public const string HomePage = "Startseite";
            public const string Settings = "Einstellungen";
            public const string Dictionary = "Lexikon";
            public const string PersonAdmin = "Personadmin";
            public const string Person = "Person";
            public const string Diagnosis = "Diagnose";
            public const string Administration = "Administration";
            public const string Graphics = "Grafiken";
            public const string PersonList = "Personlist";
            public const string Rules = "Regelnlist";
            public const string ValidationResults = "Validierungsergebnisse";
            public const string Location = "Ort";
            public const string LocationAdmin = "Ortadmin";
            public const string LocationList = "Ortlist";
            public const string LocationListUnassigned = "Ortlistnichtzugeordnet";
            public const string Browser = "Browser";
            public const string ToolsAdmin = "Toolsadmin";
            public const string Author = "Autor";
        }

        #region Properties global

        /// <summary>
        /// Subscribers receive the connection state that Core reports, passed on through
        /// ApplicationWideDbConnectionStateChanged.
        /// </summary>
        public event DatabaseConnectionStateChanged DatabseConnectionChangedEvent;
        
        private void OnDatabaseConnectionStateChanged(bool bIsConnected)
        {   
            using (LogManager.GetTracer(logger)) {
                // Copying the delegate to a local means an unsubscribe between the null check and
                // the call cannot turn the invocation into a null call.
                DatabaseConnectionStateChanged e = DatabseConnectionChangedEvent;

                if (e != null) {
                    e(bIsConnected);
                }
            }
        }

        /// <summary>
        /// Attached to Core's event in the constructor. It raises the event before storing the
        /// state, so a subscriber that reads IsDbConnected during the callback still sees the
        /// previous value.
        /// </summary>
        private void ApplicationWideDbConnectionStateChanged(bool bIsConnected)
        {
            using (LogManager.GetTracer(logger)) {
                // Forward application wide
                OnDatabaseConnectionStateChanged(bIsConnected);
                // Store here       
                IsDbConnected = bIsConnected;
            }
        }

        /// <summary>
        /// Created in RegistrerBusinessServices and also registered there as the root
        /// ISettingsDtoService. It is null before that call.
        /// </summary>
        private SettingsDtoService _mySettingsDtoService;

        /// <summary>
        /// The dictionary and thesaurus the spell check starts with (files in the dict folder).
        /// </summary>
        private const string TopUserFolderName = "de_DE";

        /// <summary>
        /// Settings file name taken from the application name. RegistrerTechnicalServices combines
        /// it with the user config folder.
        /// </summary>
        private static string UserSettingsFileName => FileNames.ApplicationName;

        public DallaNorApplication()
        {
        using (LogManager.GetTracer(logger)) {
            // Every instance attaches its handler to Core's event, so IsDbConnected tracks
            // connection changes from construction onward.
            Core.DatabseConnectionChangedEvent += ApplicationWideDbConnectionStateChanged;

        }
        }

        public ImageList ApplicationWideIconList { get; set; }
        public ToolStripProgressBar StatusBarProgress { get; set; }
        public ToolStripStatusLabel StatusBarCancel { get; set; }
        public IPersonNavigation PersonNavigation { get; set; }
        public ITreeNavigation<ILocation, LocationTreeSection> LocationNavigation { get; set; }
        public DialogBase MainDialog { get; set; }
        public IApplicationStatusFacilityService AppStatusService { get; set; }

        /// <summary>
        /// Passes straight through to the settings DTO service. Reading or writing it before
        /// RegistrerBusinessServices has run throws a NullReferenceException because
        /// _mySettingsDtoService is still null.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return _mySettingsDtoService.IsLoaded;
            }
            set
            {
                _mySettingsDtoService.IsLoaded = value;
            }
        }

        public string DialogNameHome { get; set; }
        public bool Debug { get; set; }

        public bool IsDbConnected { get; set; }

        #endregion

        #region DialogManager registering

        /// <summary>
        /// Binds each dialog type to its DialogConstants key and to one or more path constants. The
        /// start dialog name is set only after all registrations have been made.
        /// </summary>
        protected override void InitDialogFactory()
        {
            using (LogManager.GetTracer(logger)) {
                DialogManager.Instance.RegisterDialog(typeof(DlgDefault), DialogConstants.Default, Constants.DialogFilePathProduct);
                DialogManager.Instance.RegisterDialog(typeof(DlgStartVerwaltung), DialogConstants.HomePage, Constants.DialogFilePathAdmin);
                DialogManager.Instance.RegisterDialog(typeof(DlgAdminVerwaltung), DialogConstants.Administration, Constants.DialogFilePathDeveloper);

                DialogManager.Instance.RegisterDialog(typeof(DlgEinstellungen), DialogConstants.Settings, Constants.DialogFilePathDeveloper, Constants.DialogFilePathUser, Constants.DialogFilePathAdmin);
                DialogManager.Instance.RegisterDialog(typeof(DlgDiagnose), DialogConstants.Diagnosis, Constants.DialogFilePathAlpha);

                //Person
                DialogManager.Instance.RegisterDialog(typeof(DlgPersonVerwaltung), DialogConstants.PersonAdmin, Constants.DialogFilePathAdmin, Constants.DialogFilePathUser);
                DialogManager.Instance.RegisterDialog(typeof(DlgPerson), DialogConstants.Person, Constants.DialogFilePathProduct);

                DialogManager.Instance.RegisterDialog(typeof(DlgGrafik), DialogConstants.Graphics, Constants.DialogFilePathScanner);
                DialogManager.Instance.RegisterDialog(typeof(DlgPersonList), DialogConstants.PersonList, Constants.DialogFilePathBeta);
                DialogManager.Instance.RegisterDialog(typeof(DlgValidierungsRegelnList), DialogConstants.Rules, Constants.DialogFilePathAmiga);
                DialogManager.Instance.RegisterDialog(typeof(DlgValidierungsergebnisse), DialogConstants.ValidationResults, Constants.DialogFilePathProduct);
                DialogManager.Instance.RegisterDialog(typeof(DlgAuthor), DialogConstants.Author, Constants.DialogFilePathMac);
                
                //Location
                DialogManager.Instance.RegisterDialog(typeof(DlgLocationAdmin), DialogConstants.LocationAdmin, Constants.DialogFilePathMac);

                DialogManager.Instance.RegisterDialog(typeof(DlgLocation), DialogConstants.Location, Constants.DialogFilePathProduct);
                DialogManager.Instance.RegisterDialog(typeof(DlgLocationList), DialogConstants.LocationList, Constants.DialogFilePathWindows);
                DialogManager.Instance.RegisterDialog(typeof(DlgLocationListUnassigned), DialogConstants.LocationListUnassigned, Constants.DialogFilePathWindows);

                //User
                DialogManager.Instance.RegisterDialog(typeof(DlgToolsVerwaltung), DialogConstants.ToolsAdmin, Constants.DialogFilePathAmiga, Constants.DialogFilePathWindows);
                DialogManager.Instance.RegisterDialog(typeof(DlgLexikon), DialogConstants.Dictionary, Constants.DialogFilePathProduct);
                DialogManager.Instance.RegisterDialog(typeof(DlgBrowser), DialogConstants.Browser, Constants.DialogFilePathNotebook, Constants.DialogFilePathNotebook);

                // Start
                DialogNameHome = DialogConstants.HomePage;
            }
        }
        #endregion

        #region Registration of application-wide singletons (services)

        /// <summary>
        /// Builds the dialog-level services once the navigation controls, icon list, status bar
        /// items and MainDialog have been assigned. PersonNavigation and LocationNavigation must be
        /// the concrete PersonNavigation and LocationNavigation types. Otherwise the as casts below
        /// yield null and attaching the drag handlers throws.
        /// </summary>
        protected override void RegistrerDialogServices()
        {
            using (LogManager.GetTracer(logger)) {
                base.RegistrerDialogServices();

                // The image service is registered as a root service, while the services further
                // down are registered only on MainDialog.
                base.RegisterRootService<IImageService>(new ImageService(ApplicationWideIconList));

                IPersonService personService = new PersonService(PersonNavigation);
                
                // Selecting a person in the service switches the main dialog to the Person dialog
                // with that person as its context.
                personService.AfterPersonSelected += SelectPerson;

                (PersonNavigation as PersonNavigation).ObjectDrag += PersonNavigation_PersonDrag;
                (LocationNavigation as LocationNavigation).ObjectDrag += LocationNavigation_LocationDrag;

                // Gives the static Linker access to this person service. The lambda reads
                // PersonList on each call, so Linker always sees the service's current list rather
                // than a snapshot taken here.
                Linker.CreateVirtualPerson = personService.CreateVirtualPerson;
                Linker.GetAllPersons = () => { return personService.PersonList; };

                ILocationService locationService = new LocationService(LocationNavigation, PersonNavigation);

                // Removing the handler before adding it keeps SelectLocation attached at most
                // once. Removing a handler that is not attached does nothing.
                locationService.AfterLocationSelected -= SelectLocation;

                locationService.AfterLocationSelected += SelectLocation;
                IMapService mapService = new MapService();

                // The person and location services are configured with each other before the map
                // service receives both of them.
                personService.Configure(locationService);
                locationService.Configure(personService);
                // Hands the same person service back to the navigation control that the service
                // itself was built on.
                PersonNavigation.PersonService = personService;

                mapService.Configure(personService, locationService);

                MainDialog.RegisterService<IPersonService>(personService);
                MainDialog.RegisterService<ILocationService>(locationService);
                MainDialog.RegisterService<IMapService>(mapService);

                // Also kept in the AppStatusService property, so the same instance can be reached
                // without a service lookup on MainDialog.
                AppStatusService = new ApplicationStatusFacilityService();
                MainDialog.RegisterService<IApplicationStatusFacilityService>(AppStatusService);

                // The progress service drives the status bar progress bar and cancel label and
                // receives MainDialog as well.
                MainDialog.RegisterService<IProgressbarService>(new ProgressbarService(StatusBarProgress, StatusBarCancel, MainDialog));

                IBrowserService browserService = new BrowserService();
                MainDialog.RegisterService<IBrowserService>(browserService);
                // The lexicon dialog instance itself is registered as the lexicon service.
                MainDialog.RegisterService<IDlgLexikonService>(new DlgLexikon());
            }
        }

        /// <summary>
        /// Receives the concrete Location type and opens the Location dialog with it as the edit
        /// context.
        /// </summary>
        private void SelectLocation (Location location)
        {
            // Start other dialog to allow editing
            MainDialog.DialogwechselWithContext(DialogConstants.Location, location);
        }
            
        private void SelectPerson(IPerson person)
        {
            // Start other dialog to allow editing
            MainDialog.DialogwechselWithContext(DialogConstants.Person, person);
        }

        private void PersonNavigation_PersonDrag(IPerson person)
        {
            // A person is dragged as the object itself and only a move is allowed.
            MainDialog.DoDragDrop(person, DragDropEffects.Move);
        }

        private void LocationNavigation_LocationDrag (ILocation location)
        {
            // A location is dragged as whatever LocationDrag.LocationToUrl produces rather than
            // the object itself, and all drop effects are allowed.
            MainDialog.DoDragDrop(LocationDrag.LocationToUrl(location), DragDropEffects.All);
        }

        /// <summary>
        /// Order matters here. The settings service is registered first because ToSettings is
        /// fetched from it below. The status facility and rules engine are registered before
        /// Person.ForceInitialize, because the comments state that person construction takes them
        /// from the service registry.
        /// </summary>
        protected override void RegistrerBusinessServices()
        {
            using (LogManager.GetTracer(logger)) {
                base.RegistrerBusinessServices();
                _mySettingsDtoService = new SettingsDtoService();
                Application.Instanz.RegisterRootService<ISettingsDtoService>(_mySettingsDtoService);

                // Create and Inject BusinessobjectStatusFacility into DI, used by .ctor of person
                var statusFacility = new BusinessobjectStatusFacility<IPerson>();
                base.RegisterRootService<IBusinessobjectStatusFacility<IPerson>>(statusFacility);

                // Create and Inject RulesEngine into DI, used by person def ctor
                var rulesEngine = new RulesEngine<IPerson>();
                base.RegisterRootService<IRulesEngine<IPerson>>(rulesEngine);

                // Runs only after both person dependencies above are registered.
                Person.ForceInitialize();

                SettingsDto sDto = Application.Instanz.GetRootService<ISettingsDtoService>().ToSettings;

                // Set values for rules from DTO. This MUST be done after registration with the DI
                if (sDto.RuleNameHoechstAlterLebendePersonValue < 100) {
                    logger.WarnFormat("Config allows higher birthyear then 100 for living persons, overriding value ...");
                    sDto.RuleNameHoechstAlterLebendePersonValue = 100;
                }
                sDto.ApplyToRulesEngine(rulesEngine);

                // Set validation rule limit overriding default and store for access by UI
                IRule<IPerson> rule = rulesEngine.Rule(Rules.MaximumAgePersonAlive);
                // The rule lookup can return null, in which case only ApplyToRulesEngine has
                // applied the setting.
                if (rule != null) {
                    rule.SetIntLimit(sDto.RuleNameHoechstAlterLebendePersonValue);
                }

                // In Debug mode no thesaurus is registered and NameMachine stays unconfigured;
                // only a log entry is written.
                if (!Debug) {
                    IThesaurus thesaurus = new Thesaurus(TopUserFolderName, FileNames.UserDictionaryFolder);

                    Application.Instanz.RegisterRootService<IThesaurus>(thesaurus);

                    // Configure NameMachine with the user's names folder
                    NameMachine.Configure(FileNames.UserNamesFolder);
                }
                else {
                    logger.Info("Registering services for debug mode");
                }
            }
        }

        /// <summary>
        /// Registers the dialog root, resources, command adapter mappings, authorization and
        /// persisted settings. It also derives the logging and user role setup from those persisted
        /// settings.
        /// </summary>
        protected override void RegistrerTechnicalServices()
        {
            using (LogManager.GetTracer(logger)) {
                base.RegistrerTechnicalServices();

                // The Contains check keeps ApplicationId from being added as a root node twice.
                if (!DialogManager.Instance.RootNodes.Contains(ApplicationId)) {
                    DialogManager.Instance.AddRoot(ApplicationId);
                }
                Application.Instanz.RegisterRootService<IResourceManager>(new ResourceManager());

                ICommandAdapterMapService cas = new CommandAdapterMapService();

                // Maps ToolStripItem and Control to their command adapter types.
                cas.Register(typeof(ToolStripItem), typeof(ToolStripItemCommandAdapter));
                cas.Register(typeof(Control), typeof(ControlCommandAdapter));

                Application.Instanz.RegisterRootService<ICommandAdapterMapService>(cas);

                // Authorization
                IDallaNorAuthorizationService pfAuthorizationService = null;

                if (!Debug) {
                    pfAuthorizationService = new DallaNorAuthorizationService();
                    Application.Instanz.RegisterRootService<IDallaNorAuthorizationService>(pfAuthorizationService);
                }

                // Persisted settings
                DallaNorSettings persistedSettings = new DallaNorSettings(UserSettingsFileName, FileNames.UserConfigFolder);

                // Register intf to setting
                // Register also for intf base type
                Application.Instanz.RegisterRootService<IPersistentSettings>(persistedSettings);
                // The same settings object is registered under both interfaces, so either lookup
                // returns one shared instance.
                Application.Instanz.RegisterRootService<ISettings>(persistedSettings);

                // Logging configuration
                LogManager.IsTraceEnabled = persistedSettings.TracingEnabled;

                // Check configuration if logging is enabled
                if (LogManager.IsTraceEnabled) {
                    AdjustLogging();
                }

                // The user role is taken from the persisted UserMode, and only when an
                // authorization service was created.
                if (!Debug) {
                    // Raise role to current user mode (can be none, remember he had at least logon privilege when he arrives here)
                    if(pfAuthorizationService != null)
                        pfAuthorizationService.CurrentUserRole = persistedSettings.UserMode;
                }
            }
        }

        /// <summary>
        /// For the business and framework logger names in turn, sets the Info level only when no
        /// level is configured yet, so a level already configured is left untouched.
        /// </summary>
        public static void AdjustLogging()
        {
            // Configure business mivenia logger
            if (String.IsNullOrEmpty(LogManager.GetLoggerLevel("com.mivenia"))) {
                // Set to readable but detailed by configuration
                LogManager.ConfigureLogger("com.mivenia", LoggerConstants.LogLevelInfoAsString);
            }

            // Configure infrastructure framework logger
            if (String.IsNullOrEmpty(LogManager.GetLoggerLevel("com.mivenia.framework"))) {
                // Set to readable but detailed by configuration
                LogManager.ConfigureLogger("com.mivenia.framework", LoggerConstants.LogLevelInfoAsString);
            }
        }
        #endregion
    }
}
