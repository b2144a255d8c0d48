/*
 * Sets up the command wiring of the person dialog. AddCommands registers each person, navigation
 * and portrait command with its toolbar button and its menu item under one enable mask. It then
 * registers the event, address, contact, relative, map, reload and event and address picture
 * commands without an invoker, and binds ribbon entries from ApplicationCommands to command names.
 * As its last step it passes _autoEnabledCommands to AutoEnableCommands, which can only enable
 * names that were registered before it ran. The CommandHandler attribute routes CreateNewPerson to
 * personNewPersonHandler, which leaves the current dialog through DialogManager before asking the
 * IPersonCommand service for a new person. CreateNewEventInEventTab moves both tab levels to the
 * event editor before it calls NewEvent.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dialog.anwendungsdialog.person.contactdata;
using com.mivenia.family.dialog.anwendungsdialog.common.ribbon;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dialog.anwendungsdialog.tools;
using com.mivenia.family.dialog.management;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.application;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.family.dialog.anwendungsdialog.person.relative;
using com.mivenia.family.dialog.anwendungsdialog.person.events;

#endregion

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    // Klasse implementiert das Command-Interface für die Ausführung der Dialog-Commands
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        /// <summary>
        /// Names handed to AutoEnableCommands as the final step of AddCommands. An entry only has
        /// an effect if AddCommands registered a command of exactly that name. Null or empty
        /// entries are passed over without error.
        /// </summary>
        private static readonly string[] _autoEnabledCommands;

        /// <summary>
        /// One logger for the whole class. GetCurrentMethod inside a static field initializer
        /// returns the type's static initializer, whose DeclaringType is DlgPerson, so the output
        /// is keyed to this dialog. Every method in this document builds its tracer from this
        /// logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region private attributes

        private bool _inAuswahlView;
        /// <summary>
        /// Services are held by interface type. personNewPersonHandler does not go through a field
        /// like these; it resolves IPersonCommand with GetService each time it runs.
        /// </summary>
        private ILocationService _locationService;
        private IMapService _mapService;
        private IPersonService _personService;
        private IToolStripService _toolstripService;
        private IMenuService _menuService;
        private SpellChecker _spellChecker;

        /// <summary>
        /// The person the dialog works on, held through the IPerson interface. As a reference field
        /// it is null until something assigns it.
        /// </summary>
        private IPerson _selectedPerson;
        private EventViews _viewEvents;
        private AddressViews _viewAddresses;
        private Relationship _relationship;

        /// <summary>
        /// Change trackers, one field per tracked area. Three of them share the type
        /// PictureChangeState: this one, _eventPictureChangeState and _addressPictureChangeState.
        /// This matches the three separate picture command groups that AddCommands registers for
        /// person, event and address.
        /// </summary>
        private PictureChangeState _pictureChangeState;
        private RelationChangeState _relationChangeState;
        private EventLocationChangeState _eventLocationChangeState;
        private PictureChangeState _eventPictureChangeState;
        private AddressesChangeState _addressBaseTypeAddressesChangeState;
        private ContactDataChangeState _personBaseTypeDetailChangeState;
        private PictureChangeState _addressPictureChangeState;
        private PartnerChangeState _personBaseTypeGrandChildrenChangeState;
        private DataGridView _dgvLocations1;

        private const string DeleteSymbol = "delete";
        /// <summary>
        /// Passed as the third argument of every AddCommand call in AddCommands, so all toolbar and
        /// menu commands share one enable rule. The commands registered through
        /// AddCommandWithoutInvoker are given no mask.
        /// </summary>
        private const string DialogEnableConstraintMask = "Person";

        private bool _hintEvent;

        #endregion

        #region singleton-layer

        /// <summary>
        /// Three independent flags for the person, picture and event views. As bool fields they
        /// start out false, and setting one leaves the other two unchanged.
        /// </summary>
        private bool _suspendRequestRefreshPersonView;
        private bool _suspendRequestRefreshPictureView;
        private bool _suspendRequestRefreshEventView;

        #endregion

        #region controls

        /// <summary>
        /// Standard WinForms container for the form's non-visual components.
        /// </summary>
        private IContainer components;
        private GroupBox _groupBoxNamen;
        private Label _lblSpitzname;
        private Label _lblGeburtsname;
        private Label _lblNachname;
        private Label _lblFirstName;
        private DataGridView _dataGridViewEvent;
        /// <summary>
        /// This field is a MiveniaBindingSource, not a plain BindingSource. Three fields have this
        /// type: _bsPerson, _bsPersonAddress and _bsPersonEvent. The other ten binding sources are
        /// plain BindingSource.
        /// </summary>
        private MiveniaBindingSource _bsPerson;
        private MiveniaErrorProvider _errorProvider;
        private Label _lblVorsatz;
        private Label _lblZusatz;
        private PictureBox _pictureBoxPerson;
        private Label _lblModificationCounter;
        private TabPage _tabPgPerson;
        private TabPage _tabPgEreignisse;
        private TabPage _tabPgPartnerKindEltern;
        /// <summary>
        /// These five relation grids plus _dataGridKinder further down make six. Six binding source
        /// fields and six PlusMinusControl fields use the same group names: parents, children,
        /// partner, siblings, relations and partner relations.
        /// </summary>
        private DataGridView _dataGridParents;
        private DataGridView _dataGridPartner;
        private DataGridView _dataGridSiblings;
        private DataGridView _dataGridRelationen;
        private DataGridView _dataGridPartnerRelations;
        private GroupBox _groupBoxParents;
        private Label label11;
        private LinkLabel llVater;
        private LinkLabel _linkMotherCount;
        private GroupBox _groupBoxChildren;
        private BindingSource _bsParents;
        private BindingSource _bsChildren;
        private BindingSource _bsPartner;
        private BindingSource _bsSiblings;
        private BindingSource _bsRelations;
        private BindingSource _bsPartnerRelations;
        private BindingSource _bsEvents;
        private BindingSource _bsPersonAddresses;
        private TabPage _tabPgRelations;
        private Label _lblLebensdaten;
        private ContextMenuStrip _contextMenuViewImageStrip;
        private ToolStripMenuItem _zoomViewToolStripMenuItem;
        private ToolStripMenuItem _cropToolStripMenuItem;
        private OpenFileDialog _openFileDialogFoto;
        private GroupBox _groupBoxPartner;
        private LinkLabel _linkChildren;
        private Label _lblGeburtstag;
        private Label _lblGeschlecht;
        private EnumComboBox _comboBoxSex;
        private GroupBox _groupBoxSiblings;
        private LinkLabel _linkSiblings;
        private LinkLabel _linkPartner;
        private GroupBox _groupBoxOther;
        private Label _lblTodestag;
        /// <summary>
        /// One of five DateControl fields, together with _dtMovedInDate, _dtEventDate,
        /// _dtEducationPlace and the public _dtGeburtstag.
        /// </summary>
        private DateControl _dtTodestag;
        private GroupBox _groupBoxNote;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _lblRufname;
        private Label _lblWeiterVornamen;
        private Label _lblPersonId;
        private TabControl _tabControlPartnerKindEltern;
        private TabPage _tabPgEltern;
        private TabPage _tabPgKinder;
        private TabPage _tabPgPartner;
        private TabPage _tabPgSiblings;
        private TabPage _tabPgPartnerRelations;
        private Label _lblRelationshipInfo;
        private Label _lblShowOnMapsLocationId;
        private TabPage _tabPgMedia;
        private GroupBox _groupBoxPersonAddress;
        private Label _lblAnschrift;
        private Label _lblStadt;
        private Label _lblPLZ;
        private FramelessImageButton _btnMediaGoToNext;
        private FramelessImageButton _btnMediaGoToPrev;
        private Label _lblLand;
        private Label _lblBundesLand;
        private DateControl _dtMovedInDate;
        private Label _lblDateMovedIn;
        private LinkLabel _linkVCardExport;
        private MiveniaBindingSource _bsPersonAddress;
        private MiveniaBindingSource _bsPersonEvent;
        private Button _btnAddPersonAddress;
        private TableLayoutPanel tableLayoutPanel2;
        private GroupBox _groupBoxCareer;
        private GroupBox _groupBoxAusbildung;
        private Label _lblOrtAusbildung;
        private Label _lblEducationDate;
        private Label _lblAusbildung;
        private Label _lblCareerPlace;
        private Label _lblBeruf;
        private Button _btnRemoveSelectedMedia;
        private TabPage _tabPgAusbildungBeruf;
        private DataGridView _dataGridKinder;
        private BindingSource _bsContactDatas;
        /// <summary>
        /// No item of this context menu, and no item of _contextMenuViewImageStrip, is registered
        /// as a command invoker in AddCommands.
        /// </summary>
        private ContextMenuStrip _contextMenuStripPersonTools;
        private ToolStripMenuItem _rotateRightToolStripMenuItem;
        private ToolStripMenuItem _rotateLeftToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparator6;
        private ToolStripMenuItem _selectPortraitToolStripMenuItem;
        private ToolStripMenuItem _resetPortraitToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparator7;
        private ToolStripMenuItem _removePortraitToolStripMenuItem;
        /// <summary>
        /// The history buttons on this toolbar, along with _toolStripButtonNeu, _tsbPersonLoeschen
        /// and _toolStripButtonStammbaum, are command invokers registered in AddCommands.
        /// </summary>
        private ToolStrip _toolStrip1;
        private ToolStripButton _tsbtnGotoPrev;
        private ToolStripButton _tsbtnGotoStammhalter;
        private ToolStripButton tsGotoNextPerson;
        private ToolStripSeparator _toolStripSeparator1;
        private ToolStripButton _toolStripButtonNeu;
        private ToolStripButton _tsbPersonLoeschen;
        private ToolStripSeparator _toolStripSeparatorStammbaum;
        private ToolStripButton _toolStripButtonStammbaum;
        /// <summary>
        /// AddCommands registers this button as an invoker of AddPersonImage, so the command has
        /// two toolbar buttons: this one and _tsbPortraitEinfuegen.
        /// </summary>
        private ToolStripButton _toolStripButtonAtZentrum;
        private ToolStrip _toolStripPortraitbild;
        private ToolStripButton _tsbPortraitEinfuegen;
        private ToolStripButton _tsbPortraitLoeschen;
        private ToolStripButton _tsbPortraitBeschneiden;
        private ToolStripButton _tsbPortraitBeschneidenReset;
        private ToolStripButton _tsbPortraitRotateLeft;
        private ToolStripButton _tsbPortraitRotateRight;
        private ToolStripSeparator _tssepPortraitbild;
        /// <summary>
        /// _tsbFocus invokes GotoPersonList. The four step buttons invoke its First, Prev, Next and
        /// Last variants: GoTop maps to First and GoBottom maps to Last.
        /// </summary>
        private ToolStrip _toolStripFocus;
        private ToolStripButton _tsbFocus;
        private ToolStripButton _tsbFocusGoTop;
        private ToolStripButton _tsbFocusPrev;
        private ToolStripButton _tsbFocusNext;
        private ToolStripButton _tsbFocusGoBottom;
        private MenuStrip _menuStrip;
        private ToolStripMenuItem _personToolStripMenuItem;
        private ToolStripMenuItem _neuePersonToolStripMenuItem;
        private ToolStripMenuItem _personLoeschenToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparator9;
        private ToolStripMenuItem _portraitbildToolStripMenuItem;
        private ToolStripMenuItem _bildEinfuegenToolStripMenuItem;
        private ToolStripMenuItem _bildLoeschenToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparatorMenu10;
        private ToolStripMenuItem _drehenToolStripMenuItem;
        private ToolStripMenuItem _rechtsDrehenToolStripMenuItem;
        private ToolStripMenuItem _linksDrehenToolStripMenuItem;
        private ToolStripMenuItem _portraitAusschnittToolStripMenuItem;
        private ToolStripMenuItem _portraitAusschnittAuswaehlenToolStripMenuItem;
        private ToolStripMenuItem _portraitAusschnittZuruecksetzenToolStripMenuItem;
        private ToolStripMenuItem _stammbaumAnzeigenToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparator12;
        private ToolStripMenuItem _bearbeitungslisteToolStripMenuItem;
        private ToolStripMenuItem _navigateToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparator14;
        private ToolStripMenuItem _zurErstenToolStripMenuItem;
        private ToolStripMenuItem _zurVorherigenToolStripMenuItem;
        private ToolStripMenuItem _zurNaechstenToolStripMenuItem;
        private ToolStripMenuItem _zurLetztenToolStripMenuItem;
        private ToolStripMenuItem _treeModelToolStripMenuItem;
        private ToolStripMenuItem _ebeneAufwaertsToolStripMenuItem;
        private ToolStripMenuItem _ebeneAbwaertsToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparator16;
        private ToolStripMenuItem _stammhalterToolStripMenuItem;
        /// <summary>
        /// Neither this menu item nor _tsbImportFromGedcom below gets an AddCommand registration.
        /// </summary>
        private ToolStripMenuItem _personsFromGedcomToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparatorTreeModel;
        private ToolStripButton _tsbImportFromGedcom;
        private Label _lblEventTypeCaption;
        private DataGridViewTextBoxColumn _colParentsDate;
        private DataGridViewTextBoxColumn _colParentsRelationType;
        private DataGridViewTextBoxColumn _colParentsPerson;
        private DataGridViewTextBoxColumn _colChildrenDate;
        private DataGridViewTextBoxColumn _colChildrenRelationType;
        private DataGridViewTextBoxColumn _colChildrenPerson;
        private DataGridViewTextBoxColumn _colPartnerDate;
        private FramelessImageButton _btnDeleteMiscRelationship;
        private Label _lblGeocoded;
        private TabPage _tabPgDetailsEreignisse;
        private TabPage _tabPgEreignisseBearbeiten;
        private GroupBox _groupBoxEventData;
        private FramelessImageButton _btnEventGotoNext;
        private FramelessImageButton _btnEventGotoPrev;
        private Label _lblEventDate;
        private Label lblEventDescr;
        private DateControl _dtEventDate;
        private Label _lblEventPlace;
        private Label _lblEventTypeDisplay;
        private Label lblEventGeocoded;
        private TextBox _txtEventPlace;
        private Button _btnRemoveLocation;
        private DataGridViewTextBoxColumn _colPartnerRelationType;
        private DataGridViewTextBoxColumn _colPartnerPerson;
        private DataGridViewTextBoxColumn _colSiblingsDate;
        /// <summary>
        /// CreateNewEventInEventTab casts this CheckDirtyDetails field to TabControl to select
        /// _tabPgEreignisseBearbeiten on it.
        /// </summary>
        private CheckDirtyDetails _subTabControlEreignisse;
        private DataGridViewTextBoxColumn _colSiblingsRelationType;
        private DataGridViewTextBoxColumn _colSiblingsPerson;
        private DataGridViewTextBoxColumn _colRelationsPerson;
        /// <summary>
        /// This is the outer tab control. CreateNewEventInEventTab casts it to TabControl and
        /// selects _tabPgEreignisse on it before touching the event sub tabs.
        /// </summary>
        private CheckDirtyDetails _tabControl;
        private TextBox _txtNickname;
        private TextBox _txtMaidenName;
        private TextBox _txtLastName;
        private TextBox _txtFirstName;
        private TextBox _txtPrefix;
        private TextBox _txtNameSuffix;
        private CheckBox _chkWriteDataToGedcom;
        private SpellCheckTextBox _tbNote;
        private CheckBox _chkVerstorben;
        private TextBox _txtBeruf;
        private TextBox _txtCareerPlaceName;
        private TextBox _txtEducationName;
        private TextBox _txtAddressee;
        private TextBox _txtLineOne;
        private TextBox _txtLineTwo;
        private TextBox _txtCountry;
        private TextBox _txtState;
        private TextBox _txtEducationPlaceName;
        private TextBox _txtGeocoded;
        private TextBox _tbLocationName;
        private TextBox _txtPlace;
        private TextBox _tbTypeText;
        private Label _lblLastChangedDate;
        private TabPage _tabPgKontakt;
        private ContactDataGridView _dataGridContactdata;
        private BindingSource _bsPersonDto;
        private FramelessImageButton _btnDeletePartnerRelation;
        private FramelessImageButton _btnDeleteRelation;
        private FramelessImageButton _btnDeleteContactdata;
        private CheckDirtyDetails _subTabControlMedia;
        private TabPage _tabPgMediaDetails;
        private TabPage _tabPgMediaEdit;
        private DataGridView _dataGridMedien;
        /// <summary>
        /// There are six PlusMinusControl fields in all; _plusMinusRelations and
        /// _plusMinusPartnerRelations are the other two.
        /// </summary>
        private PlusMinusControl _plusMinusParents;
        private PlusMinusControl _plusMinusPartner;
        private PlusMinusControl _plusMinusSiblings;
        private PlusMinusControl _plusMinusChildren;
        private FramelessImageButton _btnDeleteMedia;
        private FramelessImageButton _btnDeleteEvent;
        private Button _btnDeleteEducationPlace;
        private Button _btnDeleteCareerPlace;
        private DateControl _dtEducationPlace;
        private FramelessImageButton _btnCheckSpelling;
        private Button _btnRemovePersonAddress;
        private Panel _panelAddresseeLines;
        private Panel _pnlEventLocation;
        private Button _btnRemoveEvent;
        private PictureBox _pbEventImage;
        private DataGridViewTextBoxColumn _colRelationsType;
        private DataGridViewTextBoxColumn _colPartnerRelationsLifespan;
        private DataGridViewTextBoxColumn _colContactType;
        /// <summary>
        /// The only two check box columns among the grid columns are this one and _colIsPrivate.
        /// Every other column field is a text box column.
        /// </summary>
        private DataGridViewCheckBoxColumn _colRelationsConfidence;
        private DataGridViewTextBoxColumn _colPartnerRelationsType;
        private DataGridViewTextBoxColumn _colAddressee;
        private DataGridViewCheckBoxColumn _colIsPrivate;
        private DataGridViewTextBoxColumn _colLineOne;
        private DataGridViewTextBoxColumn _colLineTwo;
        private DataGridViewTextBoxColumn _colCountry;
        private DataGridViewTextBoxColumn _colDateMovedIn;
        private DataGridViewTextBoxColumn _colGeocoded;
        private DataGridViewTextBoxColumn _colContactData;
        private DataGridViewTextBoxColumn _colPersonDisplay2;
        private PictureBox _pbPersonMedia;
        /// <summary>
        /// These portrait menu items (insert, bring forward, send backward, portrait forward and
        /// backward, zoom, light box) are not registered as invokers in AddCommands.
        /// </summary>
        private ToolStripMenuItem _insertPortraitToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparator10;
        private ToolStripMenuItem _bringForwardToolStripMenuItem;
        private ToolStripMenuItem _sendBackwardToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparator11;
        private ToolStripMenuItem _portraitForwardToolStripMenuItem;
        private ToolStripMenuItem _portraitBackwardToolStripMenuItem;
        private ToolStripMenuItem _zoomPortraitToolStripMenuItem;
        private ToolStripMenuItem _lightBoxToolStripMenuItem;
        private Button _btnAddEvent;
        /// <summary>
        /// This is the only public control field, so code outside the class can reach this date
        /// control directly. Every other control field is private.
        /// </summary>
        public DateControl _dtGeburtstag;
        private LinkLabel _linkMoreRelationshipData;
        private LinkLabel _linkGedcomEvent;
        private LinkLabel _linkMedia;
        private PlusMinusControl _plusMinusRelations;
        private PlusMinusControl _plusMinusPartnerRelations;
        private ToolStripMenuItem _lightBoxWithoutPortraitToolStripMenuItem;
        private DataGridViewTextBoxColumn TypeDisplay;
        private DataGridViewTextBoxColumn _colEventDate;
        private DataGridViewTextBoxColumn locationNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn _colEventTypeDetail;

        #endregion

        /// <summary>
        /// Registers every command this dialog handles with the dialog's command infrastructure. A
        /// command that is not registered here is not handled by this dialog, even if a handler
        /// with a matching CommandHandler name exists.
        /// </summary>
        protected override void AddCommands()
        {
            // The tracer is disposed when the using block ends, so everything in this method is
            // traced as one unit.
            using (LogManager.GetTracer(log))
            {
                // alle Commands des Dialogs müssen auch hier in die
                // Infrastruktur des Dialogs übernommen werden

                base.AddCommands();

                // Each person command is registered once for its toolbar button here and again for
                // its menu item further down. Both invokers share one command, so they run the
                // same handler and use the same enable constraint mask.
                base.AddCommand(DallaNorCommandNames.CreateNewPerson, _toolStripButtonNeu, DialogEnableConstraintMask);
                // Delete and create share the mask string with every other AddCommand call, so
                // they are enabled by the same dialog rule as navigation and the portrait
                // commands.
                base.AddCommand(DallaNorCommandNames.DeleteCurrentPerson, _tsbPersonLoeschen,
                    DialogEnableConstraintMask);
                // ShowPersonInGraphics gets three triggers: this tree button,
                // _stammbaumAnzeigenToolStripMenuItem in the menu block, and a ribbon binding.
                base.AddCommand(DallaNorCommandNames.ShowPersonInGraphics, _toolStripButtonStammbaum,
                    DialogEnableConstraintMask);
                // AddPersonImage is registered here, again on _tsbPortraitEinfuegen and again on
                // _bildEinfuegenToolStripMenuItem. It therefore has three invokers plus its ribbon
                // binding, each added by its own AddCommand call on the same name.
                base.AddCommand(DallaNorCommandNames.AddPersonImage, _toolStripButtonAtZentrum,
                    DialogEnableConstraintMask);
                // GotoPersonList is invoked by _tsbFocus here and by
                // _bearbeitungslisteToolStripMenuItem in the menu block.
                base.AddCommand(DallaNorCommandNames.GotoPersonList, _tsbFocus, DialogEnableConstraintMask);
                // GotoStammhalter pairs _tsbtnGotoStammhalter here with
                // _stammhalterToolStripMenuItem in the menu block.
                base.AddCommand(DallaNorCommandNames.GotoStammhalter, _tsbtnGotoStammhalter, DialogEnableConstraintMask);
                // These are four list steps: GoTop maps to First, Prev to Prev, Next to Next and
                // GoBottom to Last.
                base.AddCommand(DallaNorCommandNames.GotoPersonListFirst, _tsbFocusGoTop,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.GotoPersonListPrev, _tsbFocusPrev,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.GotoPersonListNext, _tsbFocusNext,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.GotoPersonListLast, _tsbFocusGoBottom,
                    DialogEnableConstraintMask);
                // History navigation uses _tsbtnGotoPrev and tsGotoNextPerson here, and
                // _ebeneAufwaertsToolStripMenuItem and _ebeneAbwaertsToolStripMenuItem in the menu
                // block.
                base.AddCommand(DallaNorCommandNames.GotoPrevPersonInHistory, _tsbtnGotoPrev,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.GotoNextPersonInHistory, tsGotoNextPerson, DialogEnableConstraintMask);

                // The picture toolbar commands use the same DialogEnableConstraintMask as the
                // person toolbar. They are enabled and disabled by the same dialog rule, not by
                // whether the person has a picture.
                base.AddCommand(DallaNorCommandNames.AddPersonImage, _tsbPortraitEinfuegen,
                    DialogEnableConstraintMask);
                // RemovePersonImage, CutPersonImage and ResetPersonImage each get exactly one
                // toolbar button and one menu item.
                base.AddCommand(DallaNorCommandNames.RemovePersonImage, _tsbPortraitLoeschen,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.CutPersonImage, _tsbPortraitBeschneiden,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.ResetPersonImage, _tsbPortraitBeschneidenReset,
                    DialogEnableConstraintMask);
                // Left and right rotation are two separate commands, so each direction needs its
                // own registration on every surface.
                base.AddCommand(DallaNorCommandNames.RotatePersonImageLeft, _tsbPortraitRotateLeft,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.RotatePersonImageRight, _tsbPortraitRotateRight,
                    DialogEnableConstraintMask);

                // The menu items repeat the toolbar registrations command by command. A new
                // command that should appear in both the toolbar and the menu needs an entry in
                // both blocks.
                base.AddCommand(DallaNorCommandNames.CreateNewPerson, _neuePersonToolStripMenuItem, DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.DeleteCurrentPerson, _personLoeschenToolStripMenuItem,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.ShowPersonInGraphics, _stammbaumAnzeigenToolStripMenuItem,
                    DialogEnableConstraintMask);
                // This is the third AddCommand call for AddPersonImage, after the two toolbar
                // buttons.
                base.AddCommand(DallaNorCommandNames.AddPersonImage, _bildEinfuegenToolStripMenuItem,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.RemovePersonImage, _bildLoeschenToolStripMenuItem,
                    DialogEnableConstraintMask);
                // Cut and reset use the two portrait-area menu items. The similarly named context
                // menu items, such as _cropToolStripMenuItem and _selectPortraitToolStripMenuItem,
                // are not registered.
                base.AddCommand(DallaNorCommandNames.CutPersonImage, _portraitAusschnittAuswaehlenToolStripMenuItem,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.ResetPersonImage, _portraitAusschnittZuruecksetzenToolStripMenuItem,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.RotatePersonImageLeft, _linksDrehenToolStripMenuItem,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.RotatePersonImageRight, _rechtsDrehenToolStripMenuItem,
                    DialogEnableConstraintMask);
                // This is GotoPersonList's menu invoker. Together with _tsbFocus and the
                // ShowPersonList ribbon binding, the command has three triggers.
                base.AddCommand(DallaNorCommandNames.GotoPersonList, _bearbeitungslisteToolStripMenuItem, DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.GotoStammhalter, _stammhalterToolStripMenuItem,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.GotoPersonListFirst, _zurErstenToolStripMenuItem,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.GotoPersonListPrev, _zurVorherigenToolStripMenuItem,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.GotoPersonListNext, _zurNaechstenToolStripMenuItem,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.GotoPersonListLast, _zurLetztenToolStripMenuItem,
                    DialogEnableConstraintMask);
                // History back uses _ebeneAufwaertsToolStripMenuItem and history forward uses
                // _ebeneAbwaertsToolStripMenuItem. The menu field names differ from the command
                // names, so this call is the only link between them.
                base.AddCommand(DallaNorCommandNames.GotoPrevPersonInHistory, _ebeneAufwaertsToolStripMenuItem,
                    DialogEnableConstraintMask);
                base.AddCommand(DallaNorCommandNames.GotoNextPersonInHistory, _ebeneAbwaertsToolStripMenuItem,
                    DialogEnableConstraintMask);

                // These commands have no toolbar button or menu item in this dialog. They are
                // registered without an invoker so the dialog can still handle and enable them.
                // They are bound to the ribbon below.
                base.AddCommandWithoutInvoker(DallaNorCommandNames.CreateNewEvent);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.CreateNewAddress);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.AddNewContact);
                // AddRelative gets no toolbar button or menu item, only the ribbon binding further
                // down.
                base.AddCommandWithoutInvoker(DallaNorCommandNames.AddRelative);
                // This command is registered by a literal string rather than a
                // DallaNorCommandNames constant, and this method binds no ribbon entry to it. Any
                // other reference has to use exactly the same spelling.
                base.AddCommandWithoutInvoker("Reload");
                // the save enables this command under its hidden name (SaveDialog)
                base.AddCommandWithoutInvoker(dallaNorRessource.hg.hqn(7033));

                // Event picture commands are registered separately from the person picture
                // commands, even though the operations are the same. Each set acts on its own
                // picture.
                base.AddCommandWithoutInvoker(DallaNorCommandNames.AddEventImage);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.RemoveEventImage);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.CutEventImage);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.ResetEventImage);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.RotateEventImageRight);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.RotateEventImageLeft);

                // Address picture commands follow the same six-operation pattern as the event
                // pictures. Their command names use the spelling "Adress" and must be referenced
                // exactly as written.
                base.AddCommandWithoutInvoker(DallaNorCommandNames.AddAdressImage);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.RemoveAdressImage);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.CutAdressImage);
                // Reset and rotate for address pictures use the forms CutResetImageOfAdress and
                // RotateImageOfAdress..., not the ResetXImage and RotateXImage pattern of the
                // person and event commands.
                base.AddCommandWithoutInvoker(DallaNorCommandNames.CutResetImageOfAdress);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.RotateImageOfAdressRight);
                base.AddCommandWithoutInvoker(DallaNorCommandNames.RotateImageOfAdressLeft);

                // The map commands also have no invoker in this dialog, so the ribbon is their
                // only trigger here.
                base.AddCommandWithoutInvoker(DallaNorCommandNames.ShowAllEventlocationsOnMap);
                // ShowAllAddressesOnMap is the address counterpart of ShowAllEventlocationsOnMap.
                // Both are bound to the ribbon near the end of this method.
                base.AddCommandWithoutInvoker(DallaNorCommandNames.ShowAllAddressesOnMap);

                //Ribbon Config

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPersonDialog, DallaNorCommandNames.GotoCurrentPerson);

                // The first three ribbon bindings and the person management binding go to commands
                // of the main window, which this dialog finds in its hierarchy.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPersonDialogEvent,
                    DallaNorCommandNames.GotoCurrentPersonEvent);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPersonDialogAddress,
                    DallaNorCommandNames.GotoCurrentPersonAddress);

                // GotoCurrentPerson, GotoCurrentPersonEvent, GotoCurrentPersonAddress and
                // GotoPersonManagement are bound here, but none of them is registered by
                // AddCommand or AddCommandWithoutInvoker in this method.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowPersonManagement,
                    DallaNorCommandNames.GotoPersonManagement);

                // From here on, the ribbon key passed is the command name itself. The ribbon item
                // must carry exactly that name for the binding to find it.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CreateNewPerson,
                    DallaNorCommandNames.CreateNewPerson);

                // CreateNewPerson and DeleteCurrentPerson each have three triggers: a toolbar
                // button, a menu item and this ribbon entry.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.DeleteCurrentPerson,
                    DallaNorCommandNames.DeleteCurrentPerson);

                // CreateNewEvent, CreateNewAddress, AddNewContact and AddRelative were registered
                // above without an invoker. This ribbon binding is what makes them reachable by
                // the user.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CreateNewEvent,
                    DallaNorCommandNames.CreateNewEvent);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CreateNewAddress,
                    DallaNorCommandNames.CreateNewAddress);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AddNewContact,
                    DallaNorCommandNames.AddNewContact);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AddRelative,
                    DallaNorCommandNames.AddRelative);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowPersonInGraphics,
                    DallaNorCommandNames.ShowPersonInGraphics);

                // The ApplicationCommands entry AddImageForPerson and the command AddPersonImage
                // have different names, and only this call pairs them.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AddImageForPerson,
                    DallaNorCommandNames.AddPersonImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RemoveImageFromPerson,
                    DallaNorCommandNames.RemovePersonImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutImageOfPerson,
                    DallaNorCommandNames.CutPersonImage);

                // On the ribbon side this is named CutResetImageOfPerson, and it maps to
                // ResetPersonImage.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutResetImageOfPerson,
                    DallaNorCommandNames.ResetPersonImage);

                // Ribbon names put Person before Image (RotateImageOfPersonLeft), while command
                // names put it first (RotatePersonImageLeft). Each call pairs them explicitly.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfPersonLeft,
                    DallaNorCommandNames.RotatePersonImageLeft);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfPersonRight,
                    DallaNorCommandNames.RotatePersonImageRight);

                // The event and address picture bindings pair up with the invoker-less
                // registrations above. Removing a registration there leaves its ribbon item bound
                // to a command this dialog does not register.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AddEventImage,
                    DallaNorCommandNames.AddEventImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RemoveEventImage,
                    DallaNorCommandNames.RemoveEventImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutEventImage,
                    DallaNorCommandNames.CutEventImage);

                // CutResetImageOfEvent maps to ResetEventImage, the same renaming as the person
                // reset pair.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutResetImageOfEvent,
                    DallaNorCommandNames.ResetEventImage);

                // The event rotations are registered Right before Left above and bound Left before
                // Right here. Each call names its pair explicitly, so the order does not change
                // which command an entry reaches.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfEventLeft,
                    DallaNorCommandNames.RotateEventImageLeft);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfEventRight,
                    DallaNorCommandNames.RotateEventImageRight);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AddAdressImage,
                    DallaNorCommandNames.AddAdressImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RemoveAdressImage,
                    DallaNorCommandNames.RemoveAdressImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutAdressImage,
                    DallaNorCommandNames.CutAdressImage);

                // For address pictures the ribbon entry and the command share one name, here
                // CutResetImageOfAdress, unlike the person and event reset pairs.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutResetImageOfAdress,
                    DallaNorCommandNames.CutResetImageOfAdress);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfAdressLeft,
                    DallaNorCommandNames.RotateImageOfAdressLeft);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfAdressRight,
                    DallaNorCommandNames.RotateImageOfAdressRight);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowAllEventlocationsOnMap,
                    DallaNorCommandNames.ShowAllEventlocationsOnMap);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowAllAddressesOnMap,
                    DallaNorCommandNames.ShowAllAddressesOnMap);

                // The navigation commands are bound to the ribbon in addition to the toolbar
                // button and menu item registered above. All three surfaces run the same command.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowPersonList,
                    DallaNorCommandNames.GotoPersonList);

                // GotoStammhalter has the same name on both sides. The ShowPersonList binding just
                // above maps to GotoPersonList.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoStammhalter,
                    DallaNorCommandNames.GotoStammhalter);

                // List navigation names are reordered between the two sides: GotoFirstPersonInList
                // maps to GotoPersonListFirst, and Last, Next and Previous map to Last, Next and
                // Prev the same way.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoFirstPersonInList,
                    DallaNorCommandNames.GotoPersonListFirst);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoLastPersonInList,
                    DallaNorCommandNames.GotoPersonListLast);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoNextPersonInList,
                    DallaNorCommandNames.GotoPersonListNext);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPreviousPersonInList,
                    DallaNorCommandNames.GotoPersonListPrev);

                // GotoNextPerson and GotoPreviousPerson on the ribbon map to the history commands,
                // not to the list step commands bound just above.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoNextPerson,
                    DallaNorCommandNames.GotoNextPersonInHistory);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPreviousPerson,
                    DallaNorCommandNames.GotoPrevPersonInHistory);

                // fixe Enable-Bedingung der Commands
                AutoEnableCommands(_autoEnabledCommands);
            }
        }


        /// <summary>
        /// The listed commands this dialog registered start enabled; other names are skipped.
        /// </summary>
        private void AutoEnableCommands(IEnumerable<string> commandNames)
        {
            // Walks the names in order and only ever raises a command to Enabled; it never lowers
            // any command's status. Example: for "CreateNewPerson", "" and "Unknown", the first is
            // enabled if it was registered, the empty string fails IsNullOrEmpty, and "Unknown"
            // fails HasCommand. Neither of the last two causes an error.
            foreach (string commandName in commandNames)
            {
                // HasCommand guards GetCommand, so this has to run after the registrations in
                // AddCommands. A null entry is caught by IsNullOrEmpty first, and a name listed
                // twice is simply set to Enabled twice with the same result.
                if (!string.IsNullOrEmpty(commandName) && HasCommand(commandName))
                    GetCommand(commandName).Status = CommandStatus.Enabled;
            }
        }

        /// <summary>
        /// The string must match the command name registered in AddCommands. The handler is found
        /// by this name, not by the method name.
        /// </summary>
        [CommandHandler("CreateNewPerson")]
        public void personNewPersonHandler(object sender, EventArgs e)
        {
            // sender and e are not read. The handler therefore behaves the same whether the
            // toolbar button, the menu item or the ribbon entry bound to CreateNewPerson triggered
            // it.
            using (LogManager.GetTracer(log))
            {
                // Leaving the current dialog is attempted first. When it returns false, no person
                // is created and the current dialog state is kept. The raisedExceptions result is
                // not evaluated here.
                if (!DialogManager.LeaveCurrentDialog(out bool raisedExceptions)) return;

                // Person creation is delegated to the IPersonCommand service rather than done in
                // this dialog. This happens only after the current dialog was left successfully.
                GetService<IPersonCommand>().NewPerson(); // siehe Service-Implementierung unter IPersonCommand
            }
        }


        /// <summary>
        /// Switches the dialog to the event detail view and then starts a new event.
        /// </summary>
        private void CreateNewEventInEventTab()
        {
            // Both tab fields are CheckDirtyDetails cast to TabControl. Setting SelectedTab on a
            // WinForms TabControl raises its tab change events when the page actually changes, so
            // those handlers run before NewEvent is called.
            using (LogManager.GetTracer(log))
            {
                ((TabControl)_tabControl).SelectedTab = _tabPgEreignisse;
                ((TabControl)_subTabControlEreignisse).SelectedTab = _tabPgEreignisseBearbeiten;

                // NewEvent runs only after both tab switches, so the event editor is already on
                // screen when the new event is created.
                NewEvent();
            }
        }
    }
}
