/*
 * Holds the application's shared user-interface commands as public static Elegant.Ui.Command
 * fields, one per action, grouped loosely by area: saving and undo, dialog and message navigation,
 * clipboard and help, person editing and list navigation, printing, the graphics view, locations,
 * images of persons, locations, events and addresses, browser pages, maps and geocoding,
 * validation and import. Each field is built in its own initializer from whatever
 * PropertyHelper.Display returns for a lambda that reads one member of SaveMessages, ScrMessages
 * or ApplicationRessource. The class has no methods and no instance state, so any code that works
 * with a command reaches it through these fields.
 */
namespace com.mivenia.family
{
	using dallaNorRessource;

	/// <summary>
	/// This class provides the buildtin commands for this application.
	/// </summary>
	public class ApplicationCommands
	{
        /// <summary>
        /// There is no static constructor, so the runtime runs these initializers in textual order
        /// at some point before the first static field of the class is read. If any label lookup
        /// throws during that pass, the runtime reports a TypeInitializationException, and every
        /// later access to any field of this class fails the same way for the rest of the process.
        /// The three save-related commands take their labels from SaveMessages; almost every other
        /// command reads ScrMessages or ApplicationRessource.
        /// </summary>
        public static Elegant.Ui.Command SaveChanges = new Elegant.Ui.Command(PropertyHelper.Display(() => SaveMessages.ApplicationCommands_SAVECHANGES));
		/// <summary>
		/// Save-as has its own Command instance and its own resource key. It does not share an
		/// object with SaveChanges, even though both belong to the saving group.
		/// </summary>
		public static Elegant.Ui.Command SaveChangesAs = new Elegant.Ui.Command(PropertyHelper.Display(() => SaveMessages.ApplicationCommands_SAVECHANGESAS));
		/// <summary>
		/// The lambda captures nothing and reads the resource member only when it is invoked, not
		/// when it is created. How often that happens depends on PropertyHelper.Display. The fields
		/// are not readonly, so an assignment elsewhere would replace the instance for later
		/// readers, while code that already copied the old reference would keep the old command.
		/// </summary>
		public static Elegant.Ui.Command CancelChanges = new Elegant.Ui.Command(PropertyHelper.Display(() => SaveMessages.ApplicationCommands_CANCELCHANGES));
		/// <summary>
		/// Undo reads its label from ScrMessages, unlike the three commands above it. Its matching
		/// RedoChanges is declared much further down and reads a key with the same spelling
		/// pattern, so the two labels come from separate resource entries.
		/// </summary>
		public static Elegant.Ui.Command UndoChanges = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_UNDOCHAGES));


		/// <summary>
		/// The navigation commands for dialogs start here. Home, previous and next are three
		/// independent Command objects, each labelled from its own ScrMessages key.
		/// </summary>
		public static Elegant.Ui.Command GoHomeDialog = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOHOMEDIALOG));
		public static Elegant.Ui.Command GoPreviousDialog = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOPREVIOUSDIALOG));
		public static Elegant.Ui.Command GoNextDialog = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GONEXTDIALOG));
		/// <summary>
		/// GoNextInfo, GoNextWarning and GoNextError are separate commands for stepping through
		/// messages of each severity. Each takes its label from its own key.
		/// </summary>
		public static Elegant.Ui.Command GoNextInfo = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GONEXTINFO));
		public static Elegant.Ui.Command GoNextWarning = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GONEXTWARNING));
		public static Elegant.Ui.Command GoNextError = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GONEXTERROR));
		/// <summary>
		/// The label comes from the key ApplicationCommands_TOGGLESHOWSTATUSPANEL, not from a key
		/// that follows the field name. Renaming the field leaves the displayed text unchanged, and
		/// editing that resource entry changes this command's label.
		/// </summary>
		public static Elegant.Ui.Command ToggleShowInfoPanel = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_TOGGLESHOWSTATUSPANEL));
		/// <summary>
		/// The status-message display command is separate from DeleteStatusMessages, which is
		/// declared in the person group and reads its own key.
		/// </summary>
		public static Elegant.Ui.Command ShowStatusMessages = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOWSTATUSMESSAGES));
		public static Elegant.Ui.Command ToggleShowNavigationTree = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_TOGGLESHOWNAVIGATIONTREE));

		/// <summary>
		/// The clipboard commands are declared in paste, cut, copy order. Each is a distinct
		/// instance, so reordering these lines changes only the order in which they are created.
		/// </summary>
		public static Elegant.Ui.Command ClipboardPaste = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_CLIPBOARDPASTE));
		public static Elegant.Ui.Command ClipboardCut = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_CLIPBOARDCUT));
		public static Elegant.Ui.Command ClipboardCopy = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_CLIPBOARDCOPY));
		/// <summary>
		/// The help and about commands share nothing apart from their type. Each label is resolved
		/// from its own ScrMessages entry.
		/// </summary>
		public static Elegant.Ui.Command ShowOnlineHelp = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_ONLINEHELP));
		/// <summary>
		/// The resource key read here does not follow the field's name. The key, not the field,
		/// decides the text shown for this command.
		/// </summary>
		public static Elegant.Ui.Command GotoMiveniaWebsite = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOPIXAFEWEBSITE));
		public static Elegant.Ui.Command ShowAboutDialog = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_ABOUTDIALOG));
		/// <summary>
		/// This command has its own ScrMessages key. Nothing else in this class refers to it.
		/// </summary>
		public static Elegant.Ui.Command ShowNormalMenuAndToolbar = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOWMENUTOOLBAR));

		/// <summary>
		/// The person-editing commands begin here and continue through GotoPersonManagement. All of
		/// them read ScrMessages.
		/// </summary>
		public static Elegant.Ui.Command CreateNewPerson = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_CREATENEWPERSON));
		public static Elegant.Ui.Command DeleteCurrentPerson = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_DELETECURRENTPERSON));
		/// <summary>
		/// The field is named AddImageForPerson, but its label is read from
		/// ApplicationCommands_SELECTIMAGEPERSON.
		/// </summary>
		public static Elegant.Ui.Command AddImageForPerson = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SELECTIMAGEPERSON));
		public static Elegant.Ui.Command CutImageOfPerson = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_CUTIMAGEOFPERSON));
		public static Elegant.Ui.Command ShowPersonInGraphics = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOWPERSONINGRAFIX));
		/// <summary>
		/// GotoStammhalter takes its label from ApplicationCommands_GOTOSTAMMHALTER. The name is
		/// used as it stands.
		/// </summary>
		public static Elegant.Ui.Command GotoStammhalter = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOSTAMMHALTER));
		/// <summary>
		/// GotoPreviousPerson and GotoNextPerson are separate objects from the four ...InList
		/// commands below, and each reads a different key. Code that works with one family does not
		/// receive the other through these fields.
		/// </summary>
		public static Elegant.Ui.Command GotoPreviousPerson = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOPREVIOSUPERSON));
		public static Elegant.Ui.Command GotoNextPerson = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTONEXTPERSON));
		public static Elegant.Ui.Command SearchPerson = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SEARCHPERSON));
		public static Elegant.Ui.Command ShowPersonList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOWPERSONLIST));
		/// <summary>
		/// The four list-navigation commands are declared in first, previous, next, last order. The
		/// location list further down declares its last command before its next command, but since
		/// each field is independent, that order has no effect beyond initialization sequence.
		/// </summary>
		public static Elegant.Ui.Command GotoFirstPersonInList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOFIRSTPERSONINLIST));
		public static Elegant.Ui.Command GotoPreviousPersonInList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOPREVIOUSPERSONINLIST));
		public static Elegant.Ui.Command GotoNextPersonInList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTONEXTPERSONINLIST));
		public static Elegant.Ui.Command GotoLastPersonInList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOLASTPERSONINLIST));
		/// <summary>
		/// Validation is split across three commands: ValidatePersons, ShowValidationResultList
		/// here, and ShowValidationRules with AcceptValidationRules near the end, which read
		/// ApplicationRessource.
		/// </summary>
		public static Elegant.Ui.Command ValidatePersons = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_VALIDATEPERSONS));
		public static Elegant.Ui.Command ShowValidationResultList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOWVALIDATIONRESULTS));
		public static Elegant.Ui.Command DeleteStatusMessages = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_DELETESTATUSMESSSAGES));
		/// <summary>
		/// The image operations for a person (rotate left, rotate right, remove, reset cut) are
		/// declared here. CutImageOfPerson, declared above, reads a different key from
		/// CutResetImageOfPerson.
		/// </summary>
		public static Elegant.Ui.Command RotateImageOfPersonLeft = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_PERSONIMAGE_ROTATE_LEFT));
		public static Elegant.Ui.Command RotateImageOfPersonRight = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_PERSONIMAGE_ROTATE_RIGHT));
		public static Elegant.Ui.Command RemoveImageFromPerson = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_PERSONIMAGE_REMOVE));
		public static Elegant.Ui.Command CutResetImageOfPerson = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_PERSONIMAGE_RESET_CUT));
		/// <summary>
		/// ShowPersonManagement is labelled from ApplicationCommands_DATAEDITSTARTPAGE, while
		/// GotoPersonManagement on the next line has its own key. These are two commands with
		/// separate texts.
		/// </summary>
		public static Elegant.Ui.Command ShowPersonManagement = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_DATAEDITSTARTPAGE));
		public static Elegant.Ui.Command GotoPersonManagement = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOPERSONMANAGEMENT));
		/// <summary>
		/// The management-area commands for location, tools and administration each read their own
		/// ScrMessages key. The field GotoAdminsitrationManagement is spelled as it stands, so any
		/// reference to it must use that spelling.
		/// </summary>
		public static Elegant.Ui.Command GotoLocationManagement = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOLOCATIONMANAGEMENT));
		public static Elegant.Ui.Command GotoToolsManagement = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOTOOLSMANAGEMENT));
		public static Elegant.Ui.Command GotoAdminsitrationManagement = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOADMINISTRATIONMANAGEMENT));
		/// <summary>
		/// The file and project commands are grouped here. The field Openfile uses lower-case f,
		/// and references must match that exactly.
		/// </summary>
		public static Elegant.Ui.Command Openfile = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_OPENFILE));
		public static Elegant.Ui.Command ImportFile = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_IMPORTFILE));
		public static Elegant.Ui.Command ExportFile = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_EXPORTFILE));
		public static Elegant.Ui.Command NewProject = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_NEWPROJECT));
		/// <summary>
		/// ExitApplication is labelled from ApplicationCommands_APPLICATIONSTOP.
		/// </summary>
		public static Elegant.Ui.Command ExitApplication = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_APPLICATIONSTOP));
        /// <summary>
        /// GotoPersonDialog has two siblings declared later, GotoPersonDialogEvent and
        /// GotoPersonDialogAddress, and each of the three reads a distinct key.
        /// </summary>
        public static Elegant.Ui.Command GotoPersonDialog = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOPERSONDIALOG));

        /// <summary>
        /// The print commands (page setup, print, preview) each read an ApplicationCommands_PRINT_
        /// key in ScrMessages.
        /// </summary>
        public static Elegant.Ui.Command PrintPageSetup = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_PRINT_PAGE_SETUP));
        public static Elegant.Ui.Command PrintDocument = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_PRINT_DOCUMENT));
        public static Elegant.Ui.Command PrintPreview = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_PRINT_PREVIEW));

		/// <summary>
		/// From here through GrafixZoomIn, the ScrMessages keys drop the ApplicationCommands_
		/// prefix and start with GRAFIX_. Adding a graphics command means looking up a key of that
		/// form.
		/// </summary>
		public static Elegant.Ui.Command GrafixAlignLeft = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ALIGNLEFT));
		public static Elegant.Ui.Command GrafixAlignRight = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ALIGNRIGHT));
    	public static Elegant.Ui.Command GrafixAlignTop = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ALIGNTOP));
		public static Elegant.Ui.Command GrafixAlignBottom = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ALIGNBOTTOM));
    	/// <summary>
    	/// The field is spelled GrafixAlignCentererdHorizontal, while its vertical partner is
    	/// GrafixAlignCenteredVertical, so references to the pair do not share a spelling.
    	/// </summary>
    	public static Elegant.Ui.Command GrafixAlignCentererdHorizontal = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ALIGN_CENTERED_HORIZONTAL));
		public static Elegant.Ui.Command GrafixAlignCenteredVertical = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ALIGN_CENTERED_VERTICAL));

		/// <summary>
		/// There are four z-order commands: front and back, plus forward and backward. Each reads
		/// its own GRAFIX_ORDER_ key.
		/// </summary>
		public static Elegant.Ui.Command GrafixOrderFront = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ORDER_FRONT));
		public static Elegant.Ui.Command GrafixOrderForward = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ORDER_FORWARD));
    	public static Elegant.Ui.Command GrafixOrderBack = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ORDER_BACK));
    	public static Elegant.Ui.Command GrafixOrderBackward = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ORDER_BACKWARD));

		/// <summary>
		/// GrafixGroupObjects and GrafixObjectUngroup do not follow one naming pattern, and their
		/// keys (GRAFIX_OBJECTGROUP, GRAFIX_OBJECT_UNGROUP) differ in the same way.
		/// </summary>
		public static Elegant.Ui.Command GrafixGroupObjects = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_OBJECTGROUP));
    	public static Elegant.Ui.Command GrafixObjectUngroup = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_OBJECT_UNGROUP));
    	public static Elegant.Ui.Command GrafixDeleteAll = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_DELETE_ALL));
    	public static Elegant.Ui.Command GrafixShowRaster = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_SHOWRASTER));

		/// <summary>
		/// There are seven tree-layout commands: four directions, then horizontal, orthogonal and
		/// radial. Each reads a GRAFIX_LAYOUT_ key.
		/// </summary>
		public static Elegant.Ui.Command GrafixLayoutTreeNorth = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_LAYOUT_NORTH));
        public static Elegant.Ui.Command GrafixLayoutTreeEast = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_LAYOUT_EAST));
        public static Elegant.Ui.Command GrafixLayoutTreeSouth = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_LAYOUT_SOUTH));
		public static Elegant.Ui.Command GrafixLayoutTreeWest = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_LAYOUT_WEST));
		public static Elegant.Ui.Command GrafixLayoutTreeHorizontal = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_LAYOUT_HORIZONTAL));
		public static Elegant.Ui.Command GrafixLayoutTreeOrthogonal = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_LAYOUT_ORTHOGONAL));
		public static Elegant.Ui.Command GrafixLayoutTreeRadial = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_LAYOUT_RADIAL));
		/// <summary>
		/// The two export commands read GRAFIX_AS_IMAGE and GRAFIX_AS_GRAPHIC, and the vector
		/// export is the one tied to the GRAPHIC key.
		/// </summary>
		public static Elegant.Ui.Command GrafixExportAsImage = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_AS_IMAGE));
		public static Elegant.Ui.Command GrafixExportAsVector = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_AS_GRAPHIC));
		public static Elegant.Ui.Command GrafixGotoCurrentGrafix = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_GOTOCURRENTGRAFIX));
		/// <summary>
		/// The object-size and zoom commands close the graphics group. Zoom-all and zoom-original
		/// are separate from the stepwise zoom in and zoom out.
		/// </summary>
		public static Elegant.Ui.Command GrafixObjectEnlarge = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ENLARGE_OBJECTS));
		public static Elegant.Ui.Command GrafixObjectShrink = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_SHRINK_OBJECTS));
        public static Elegant.Ui.Command GrafixZoomAll = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ZOOM_ALL));
		public static Elegant.Ui.Command GrafixZoomOrig = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ZOOM_ORIG));
		public static Elegant.Ui.Command GrafixZoomOut = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ZOOM_OUT));
		public static Elegant.Ui.Command GrafixZoomIn = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.GRAFIX_ZOOM_IN));

		/// <summary>
		/// RedoChanges is declared here rather than next to UndoChanges. Because all initializers
		/// run in one pass, its position only affects creation order.
		/// </summary>
		public static Elegant.Ui.Command RedoChanges = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_REDOCHAGES));
		public static Elegant.Ui.Command ImportPersons = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_IMPORTPERSONS));
		public static Elegant.Ui.Command PersistAllPersons = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_PERSISTALLPERSONS));
		/// <summary>
		/// ImportLocations reads ApplicationRessource, while the person import and both persist
		/// commands around it read ScrMessages. Its label therefore comes from a different resource
		/// class.
		/// </summary>
		public static Elegant.Ui.Command ImportLocations = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_IMPORTLOCATIONS));
        public static Elegant.Ui.Command PersistAllLocations = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_PERSISTALLLOCATIONS));
		/// <summary>
		/// CreateNewEvent is labelled from ApplicationCommands_ADDNEWEVENT.
		/// </summary>
		public static Elegant.Ui.Command CreateNewEvent = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_ADDNEWEVENT));
		public static Elegant.Ui.Command CreateNewLocation = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_CREATENEWLOCATION));
		public static Elegant.Ui.Command DeleteCurrentLocation = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_DELETECURRENTLOCATION));
		/// <summary>
		/// The location list commands mirror the person list commands, but the last command is
		/// declared before the next command.
		/// </summary>
		public static Elegant.Ui.Command ShowLocationList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOWLOCATIONLIST));
		public static Elegant.Ui.Command GotoFirstLocationInList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOFIRSTLOCATIONINLIST));
		public static Elegant.Ui.Command GotoPreviousLocationInList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOPREVIOUSLOCATIONINLIST));
		public static Elegant.Ui.Command GotoLastLocationInList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOLASTLOCATIONINLIST));
		public static Elegant.Ui.Command GotoNextLocationInList = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTONEXTLOCATIONINLIST));
		/// <summary>
		/// GotoNextLocation and GotoPreviousLocation are independent of the four ...LocationInList
		/// commands above, just as the person commands are.
		/// </summary>
		public static Elegant.Ui.Command GotoNextLocation = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTONEXTLOCATION));
		public static Elegant.Ui.Command GotoPreviousLocation = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOPREVIOUSLOCATION));

		/// <summary>
		/// The lambda body continues on the following line, and the closing parentheses there
		/// complete both the Display call and the constructor call.
		/// </summary>
		public static Elegant.Ui.Command EditSettings = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_EDITSETTINGS
        ));

        /// <summary>
        /// The contact-related commands are spread out. CreateNewAddress, AddNewContact and
        /// AddRelative are separate single declarations, each with its own ScrMessages key.
        /// </summary>
        public static Elegant.Ui.Command CreateNewAddress = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_CREATENEWADDRES));

        public static Elegant.Ui.Command AddNewContact = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_ADD_NEW_CONTACT));

		public static Elegant.Ui.Command AddRelative = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_ADD_RELATIVE));

        /// <summary>
        /// The location-image commands mix two sources: most read ApplicationRessource, while
        /// CutLocationImage reads ScrMessages. Check both classes when changing these labels.
        /// </summary>
        public static Elegant.Ui.Command AddLocationImage = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_ADD_LOCATION_IMAGE));
        public static Elegant.Ui.Command RemoveImageFromLocation = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_REMOVE_IMAGE_FROM_LOCATION));

        public static Elegant.Ui.Command CutLocationImage = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_CUTLOCATIONIMAGE));
        public static Elegant.Ui.Command CutResetImageOfLocation = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_CUT_RESET_IMAGE_OF_LOCATION));
        public static Elegant.Ui.Command RotateImageOfLocationLeft = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_ROTATE_IMAGE_OF_LOCATION_LEFT));
        public static Elegant.Ui.Command RotateImageOfLocationRight = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_ROTATE_IMAGE_OF_LOCATION_RIGHT));

        /// <summary>
        /// The event-image commands follow the same split: CutEventImage reads ScrMessages, and the
        /// other five read ApplicationRessource.
        /// </summary>
        public static Elegant.Ui.Command AddEventImage = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_ADD_EVENT_IMAGE));
        public static Elegant.Ui.Command RemoveEventImage = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_REMOVE_EVENT_IMAGE));
        public static Elegant.Ui.Command CutEventImage = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_CUT_EVENT_IMAGE));
        public static Elegant.Ui.Command CutResetImageOfEvent = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_CUT_RESET_IMAGE_OF_EVENT));
        public static Elegant.Ui.Command RotateImageOfEventLeft = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_ROTATE_IMAGE_OF_EVENT_LEFT));
        public static Elegant.Ui.Command RotateImageOfEventRight = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_ROTATE_IMAGE_OF_EVENT_RIGHT));

        /// <summary>
        /// GotoLocationDialog reads ApplicationRessource, while the related person-dialog commands
        /// read ScrMessages.
        /// </summary>
        public static Elegant.Ui.Command GotoLocationDialog = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_GOTO_LOCATION_DIALOG));

        /// <summary>
        /// The browser navigation commands and the lexicon lookup all read ApplicationRessource.
        /// </summary>
        public static Elegant.Ui.Command GotoHomeBrowserPage = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_GOTO_HOME_BROWSER_PAGE));
        public static Elegant.Ui.Command GotoPreviousBrowserPage = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_GOTO_PREVIOUS_BROWSER_PAGE));
        public static Elegant.Ui.Command GotoNextBrowserPage = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_GOTO_NEXT_BROWSER_PAGE));
        public static Elegant.Ui.Command LookupWordInLexikon = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_LOOKUP_WORD_IN_LEXIKON));

        /// <summary>
        /// These two variants of the person-dialog command have their own keys in ScrMessages,
        /// separate from plain GotoPersonDialog.
        /// </summary>
        public static Elegant.Ui.Command GotoPersonDialogEvent = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOPERSONDIALOG_EVENT));
        public static Elegant.Ui.Command GotoPersonDialogAddress = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GOTOPERSONDIALOG_ADDRESS));

        /// <summary>
        /// OpenInExternalBrowser is labelled from ApplicationCommands_EXTERNAL_BROWSER.
        /// </summary>
        public static Elegant.Ui.Command OpenInExternalBrowser = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_EXTERNAL_BROWSER));

        /// <summary>
        /// The map and geocoding commands start here. Geocoding and accepting a result read
        /// ApplicationRessource, while showing a location on the map reads ScrMessages.
        /// </summary>
        public static Elegant.Ui.Command GeocodeLocation = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_GEOCODE_LOCATION));
        public static Elegant.Ui.Command AcceptGeocoding = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_GEOCODING_ACCEPT));
        public static Elegant.Ui.Command ShowLocationOnMap = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOW_LOCATION_ON_MAP));
        public static Elegant.Ui.Command RadiusSearchLocation = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_RADIUS_SEARCH_LOCATION));
        /// <summary>
        /// The commands for all persons alternate between sources. The two detail views read
        /// ApplicationRessource, the two map views read ScrMessages, and ShowAllProjectImages also
        /// reads ScrMessages.
        /// </summary>
        public static Elegant.Ui.Command ShowLocationsOfAllPersons = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_LOCATIONS_DETAILS_OF_ALL_PERSONS));
        public static Elegant.Ui.Command ShowAllAddressesOnMap = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOW_ADRESSES_OF_ALL_PERSONS_ON_MAP));
        public static Elegant.Ui.Command ShowAllEventlocationsOnMap = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOW_EVENTLOCATIONS_OF_ALL_PERSONS_ON_MAP));
        public static Elegant.Ui.Command ShowAllProjectImages = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOW_ALL_PROJECT_RELATED_IMAGES));
        public static Elegant.Ui.Command ShowEventLocationsOfAllPersons = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_EVENT_LOCATIONS_DETAILS_OF_ALL_PERSONS));
        /// <summary>
        /// The address-image fields spell Adress with one d, while their keys in
        /// ApplicationRessource spell ADDRESS. References must use the field spelling.
        /// </summary>
        public static Elegant.Ui.Command RotateImageOfAdressRight = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_ROTATE_IMAGE_OF_ADDRESS_RIGHT));
        public static Elegant.Ui.Command RotateImageOfAdressLeft = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_ROTATE_IMAGE_OF_ADDRESS_LEFT));
        public static Elegant.Ui.Command CutResetImageOfAdress = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_CUT_RESET_IMAGE_OF_ADDRESS));
        public static Elegant.Ui.Command CutAdressImage = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_CUT_ADDRESS_IMAGE));
        public static Elegant.Ui.Command RemoveAdressImage = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_REMOVE_IMAGE_FROM_ADDRESS));
        public static Elegant.Ui.Command AddAdressImage = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_ADD_IMAGE_OF_ADDRESS));
        /// <summary>
        /// CleanupProjectImages reads ApplicationCommands_CLEANUP_IMAGECATALOG_OF_PROJECT from
        /// ScrMessages.
        /// </summary>
        public static Elegant.Ui.Command CleanupProjectImages = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_CLEANUP_IMAGECATALOG_OF_PROJECT));

        public static Elegant.Ui.Command CorrectGeodataOfSIngleLocation = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_CORRECT_GEODATA_OF_SINGLE_LOCATION));
        public static Elegant.Ui.Command GeocodeMarkedLocations = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_GEOCODE_MARKED_LOCATIONS));

        public static Elegant.Ui.Command ShowValidationRules = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_SHOWVALIDATIONRULES));
        public static Elegant.Ui.Command AcceptValidationRules = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_VALIDATIONRULES_ACCEPT));
        /// <summary>
        /// The vCard imports are two commands, one for a single file and one for a folder. Each
        /// reads its own ApplicationRessource key.
        /// </summary>
        public static Elegant.Ui.Command ImportVcfFile = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_IMPORTVCFFILE));
        public static Elegant.Ui.Command ImportVcfFolder = new Elegant.Ui.Command(PropertyHelper.Display(() => ApplicationRessource.ApplicationCommands_IMPORTVCFFOLDER));

        /// <summary>
        /// The last field is initialized last in the single initialization pass. It reads
        /// ScrMessages.ApplicationCommands_SHOW_APPLICATION_TIPP.
        /// </summary>
        public static Elegant.Ui.Command ShowApplicationTipps = new Elegant.Ui.Command(PropertyHelper.Display(() => ScrMessages.ApplicationCommands_SHOW_APPLICATION_TIPP));
	}
}
