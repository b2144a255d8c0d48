#region

using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.family.businessobjects;
using com.mivenia.family.businessobjects.exceptions;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dialog.anwendungsdialog.person.contactdata;
using com.mivenia.family.dialog.anwendungsdialog.common.ribbon;
using com.mivenia.family.dialog.anwendungsdialog.photoalbum;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dialog.anwendungsdialog.tools;
using com.mivenia.family.dialog.management;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.authorization;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.gridview.enumeration;
using com.mivenia.framework.gui.menu;
using com.mivenia.framework.gui.menu.personmgmt;
using com.mivenia.framework.gui.resource;
using com.mivenia.family.dialog.anwendungsdialog.person.relative;
using com.mivenia.family.dialog.anwendungsdialog.person.events.bssearch;
using LightBoxControl.BusinessLogic.Exceptions;
using LightBoxControl.ControlLogic;
using com.mivenia.family.dialog.anwendungsdialog.person.events;
using com.mivenia.family.dialog.notification;
using com.mivenia.framework.gui.dialog;
using com.mivenia.family.dialog.anwendungsdialog.survey;

#endregion

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    // Klasse implementiert das Command-Interface für die Ausführung der Dialog-Commands
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        private static readonly string[] _autoEnabledCommands;

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType?.FullName);

        #region private attributes

        private bool _inAuswahlView;
        private ILocationService _locationService;
        private IMapService _mapService;
        private IPersonService _personService;
        private IToolStripService _toolstripService;
        private IMenuService _menuService;
        private SpellChecker _spellChecker;

        private IPerson _selectedPerson;
        private EventViews _viewEvents;
        private AddressViews _viewAddresses;
        private Relationship _relationship;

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

        private bool _hintEvent;

        #endregion

        #region singleton-layer

        private bool _suspendRequestRefreshPersonView;
        private bool _suspendRequestRefreshPictureView;
        private bool _suspendRequestRefreshEventView;

        #endregion

        #region controls

        private IContainer components;
        private GroupBox _groupBoxNamen;
        private Label _lblSpitzname;
        private Label _lblGeburtsname;
        private Label _lblNachname;
        private Label _label1;
        private DataGridView _dataGridView1;
        private MiveniaBindingSource _miveniaBindingSource1;
        private MiveniaErrorProvider _errorProvider;
        private Label _lblVorsatz;
        private Label _lblZusatz;
        private PictureBox _pictureBox1;
        private Label _label2;
        private TabPage _tabPagePerson;
        private TabPage _tabPageEvents;
        private TabPage _tabPage1;
        private DataGridView _dataGridView2;
        private DataGridView _dataGridView3;
        private DataGridView _dataGridView4;
        private DataGridView _dataGridView5;
        private DataGridView _dataGridView6;
        private GroupBox _groupBox1;
        private Label label11;
        private LinkLabel llVater;
        private LinkLabel llMutter;
        private GroupBox _groupBox2;
        private BindingSource _bindingSource1;
        private BindingSource _bindingSource2;
        private BindingSource _bindingSource3;
        private BindingSource _bindingSource4;
        private BindingSource _bindingSource5;
        private BindingSource _bindingSource6;
        private BindingSource _bindingSource7;
        private BindingSource _bindingSource8;
        private TabPage _tabPage2;
        private Label _lblLebensdaten;
        private ContextMenuStrip _contextMenuStrip1;
        private ToolStripMenuItem _menuItem1;
        private ToolStripMenuItem _menuItem2;
        private OpenFileDialog _openFileDialog;
        private GroupBox _groupBox3;
        private LinkLabel _linkLabel1;
        private Label _lblGeburtstag;
        private Label _lblGeschlecht;
        private EnumComboBox _enumComboBox1;
        private GroupBox _groupBox4;
        private LinkLabel _linkLabel2;
        private LinkLabel _linkLabel3;
        private GroupBox _groupBox5;
        private Label _lblTodestag;
        private DateControl _dateControl1;
        private GroupBox _groupBox6;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _lblRufname;
        private Label _lblWeiterVornamen;
        private Label _label3;
        private TabControl _tabControl1;
        private TabPage _tabPage3;
        private TabPage _tabPage4;
        private TabPage _tabPage5;
        private TabPage _tabPage6;
        private TabPage _tabPage7;
        private Label _label4;
        private Label _label5;
        private TabPage _tabPage8;
        private GroupBox _groupBox7;
        private Label _lblAnschrift;
        private Label _lblStadt;
        private Label _lblPLZ;
        private FramelessImageButton _imageButton1;
        private FramelessImageButton _imageButton2;
        private Label _lblLand;
        private Label _lblBundesLand;
        private DateControl _dateControl2;
        private Label _lblDateMovedIn;
        private LinkLabel _linkLabel4;
        private MiveniaBindingSource _miveniaBindingSource2;
        private MiveniaBindingSource _miveniaBindingSource3;
        private Button _button1;
        private TableLayoutPanel tableLayoutPanel2;
        private GroupBox _groupBox8;
        private GroupBox _groupBoxAusbildung;
        private Label _lblOrtAusbildung;
        private Label _label6;
        private Label _lblAusbildung;
        private Label _label7;
        private Label _lblBeruf;
        private Button _button2;
        private TabPage _tabPage9;
        private DataGridView _dataGridView7;
        private BindingSource _bindingSource9;
        private ContextMenuStrip _contextMenuStrip2;
        private ToolStripMenuItem _menuItem3;
        private ToolStripMenuItem _menuItem4;
        private ToolStripSeparator _separator4;
        private ToolStripMenuItem _menuItem5;
        private ToolStripMenuItem _menuItem6;
        private ToolStripSeparator _separator5;
        private ToolStripMenuItem _menuItem7;
        private ToolStrip _toolStripPerson;
        private ToolStripButton _tsGotoPreviousPerson;
        private ToolStripButton _tsbtnGotohomepage;
        private ToolStripButton tsGotoNextPerson;
        private ToolStripSeparator _separator1;
        private ToolStripButton _tsbtnNewPerson;
        private ToolStripButton _tsbtnDeletePerson;
        private ToolStripSeparator _separator2;
        private ToolStripButton _tsbtnGraphicView;
        private ToolStripButton _tsbtnChangeImagePerson;
        private ToolStrip _toolStripPicture;
        private ToolStripButton _tsbtnAddImagePerson;
        private ToolStripButton _tsbtnRemoveImagePerson;
        private ToolStripButton _tsbtnCutImagePerson;
        private ToolStripButton _tsbtnCutResetPicturePerson;
        private ToolStripButton _tsbtnRotatePictureLeftPerson;
        private ToolStripButton _tsbtnRotatePictureRightPerson;
        private ToolStripSeparator _separator3;
        private ToolStrip _toolStripNavigation;
        private ToolStripButton _tsbtnPersonList;
        private ToolStripButton _tsbtnGotoFirstPerson;
        private ToolStripButton _tsbtnGotoPreviousPersonInList;
        private ToolStripButton _tsbtnGotoNextPersonInList;
        private ToolStripButton _tsbtnGotoLastPerson;
        private MenuStrip _menuStrip;
        private ToolStripMenuItem _menuItem8;
        private ToolStripMenuItem _menuItemNewPerson;
        private ToolStripMenuItem _menuItemDeletePerson;
        private ToolStripSeparator _separator6;
        private ToolStripMenuItem _menuItem9;
        private ToolStripMenuItem _menuItemAddImagePerson;
        private ToolStripMenuItem _menuItemRemoveImagePerson;
        private ToolStripSeparator _separator7;
        private ToolStripMenuItem _menuItem10;
        private ToolStripMenuItem _menuItemRotatePictureRightPerson;
        private ToolStripMenuItem _menuItemRotatePictureLeftPerson;
        private ToolStripMenuItem _menuItem11;
        private ToolStripMenuItem _menuItemCutImagePerson;
        private ToolStripMenuItem _menuItemCutResetPicturePerson;
        private ToolStripMenuItem _menuItemGraphicView;
        private ToolStripSeparator _separator8;
        private ToolStripMenuItem _menuItemPersonList;
        private ToolStripMenuItem _menuItem12;
        private ToolStripSeparator _separator9;
        private ToolStripMenuItem _menuItemGotoFirstPerson;
        private ToolStripMenuItem _menuItemGotoPreviousPersonInList;
        private ToolStripMenuItem _menuItemGotoNextPersonInList;
        private ToolStripMenuItem _menuItemGotoLastPerson;
        private ToolStripMenuItem _menuItem13;
        private ToolStripMenuItem _menuItemGotoPreviousPerson;
        private ToolStripMenuItem _menuItemGotoNextPerson;
        private ToolStripSeparator _separator10;
        private ToolStripMenuItem _menuItemGotoHomepage;
        private ToolStripMenuItem _menuItem14;
        private ToolStripSeparator _separator11;
        private ToolStripButton _toolStripButton1;
        private Label _label8;
        private DataGridViewTextBoxColumn _column1;
        private DataGridViewTextBoxColumn _column2;
        private DataGridViewTextBoxColumn _column3;
        private DataGridViewTextBoxColumn _column4;
        private DataGridViewTextBoxColumn _column5;
        private DataGridViewTextBoxColumn _column6;
        private DataGridViewTextBoxColumn _column7;
        private FramelessImageButton _imageButton3;
        private Label _lblGeocoded;
        private TabPage _tabPage10;
        private TabPage _tabPageEvent;
        private GroupBox _groupBox9;
        private FramelessImageButton _imageButton4;
        private FramelessImageButton _imageButton5;
        private Label _label9;
        private Label lblEventDescr;
        private DateControl _dateControl3;
        private Label _label10;
        private Label _label11;
        private Label lblEventGeocoded;
        private TextBox _textBox19;
        private Button _button3;
        private DataGridViewTextBoxColumn _column8;
        private DataGridViewTextBoxColumn _column9;
        private DataGridViewTextBoxColumn _column10;
        private CheckDirtyDetails _tabControlEvents;
        private DataGridViewTextBoxColumn _column11;
        private DataGridViewTextBoxColumn _column12;
        private DataGridViewTextBoxColumn _column13;
        private CheckDirtyDetails _tabControlPersonDetails;
        private TextBox _textBox1;
        private TextBox _textBox2;
        private TextBox _textBox3;
        private TextBox _textBox4;
        private TextBox _textBox5;
        private TextBox _textBox6;
        private CheckBox _checkBox1;
        private SpellCheckTextBox _spellCheckTextBox;
        private CheckBox _chkVerstorben;
        private TextBox _txtBeruf;
        private TextBox _textBox7;
        private TextBox _textBox8;
        private TextBox _textBox9;
        private TextBox _textBox10;
        private TextBox _textBox11;
        private TextBox _textBox12;
        private TextBox _textBox13;
        private TextBox _textBox14;
        private TextBox _textBox15;
        private TextBox _textBox16;
        private TextBox _textBox17;
        private TextBox _textBox18;
        private Label _label12;
        private TabPage _tabPage11;
        private ContactDataGridView _contactDataGridView;
        private BindingSource _bindingSource10;
        private FramelessImageButton _imageButton6;
        private FramelessImageButton _imageButton7;
        private FramelessImageButton _imageButton8;
        private CheckDirtyDetails _checkDirtyDetails1;
        private TabPage _tabPage12;
        private TabPage _tabPage13;
        private DataGridView _dataGridView8;
        private PlusMinusControl _plusMinusParents;
        private PlusMinusControl _plusMinusPartner;
        private PlusMinusControl _plusMinusSiblings;
        private PlusMinusControl _plusMinusChildren;
        private FramelessImageButton _imageButton9;
        private FramelessImageButton _imageButton10;
        private Button _button4;
        private Button _button5;
        private DateControl _dateControl4;
        private FramelessImageButton _btnCheckSpelling;
        private Button _button6;
        private Panel _panel1;
        private Panel _pnlEventLocation;
        private Button _button7;
        private PictureBox _pictureBox2;
        private DataGridViewTextBoxColumn _column14;
        private DataGridViewTextBoxColumn _column15;
        private DataGridViewTextBoxColumn _column16;
        private DataGridViewCheckBoxColumn _column17;
        private DataGridViewTextBoxColumn _column18;
        private DataGridViewTextBoxColumn _column19;
        private DataGridViewCheckBoxColumn _column20;
        private DataGridViewTextBoxColumn _column21;
        private DataGridViewTextBoxColumn _column22;
        private DataGridViewTextBoxColumn _column23;
        private DataGridViewTextBoxColumn _column24;
        private DataGridViewTextBoxColumn _column25;
        private DataGridViewTextBoxColumn _column26;
        private DataGridViewTextBoxColumn _column27;
        private PictureBox _pictureBox3;
        private ToolStripMenuItem _menuItem15;
        private ToolStripSeparator _separator12;
        private ToolStripMenuItem _menuItem16;
        private ToolStripMenuItem _menuItem17;
        private ToolStripSeparator _separator13;
        private ToolStripMenuItem _menuItem18;
        private ToolStripMenuItem _menuItem19;
        private ToolStripMenuItem _menuItem20;
        private ToolStripMenuItem _menuItem21;
        private Button _button8;
        public DateControl _dtGeburtstag;
        private LinkLabel _linkLabel5;
        private LinkLabel _linkLabel6;
        private LinkLabel _linkLabel7;
        private PlusMinusControl _plusMinusControl1;
        private PlusMinusControl _plusMinusControl2;
        private ToolStripMenuItem _menuItem22;
        private DataGridViewTextBoxColumn TypeDisplay;
        private DataGridViewTextBoxColumn _column28;
        private DataGridViewTextBoxColumn locationNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn _column29;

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
                base.AddCommand(ApplicationCommands.CreateNewPerson, _tsbtnNewPerson, DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.DeleteCurrentPerson, _tsbtnDeletePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.ShowPersonInGraphics, _tsbtnGraphicView,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.ChangeImageOfPerson, _tsbtnChangeImagePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.ShowPersonList, _tsbtnPersonList, DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoStammhalter, _tsbtnGotohomepage, DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoFirstPersonInList, _tsbtnGotoFirstPerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoPreviousPersonInList, _tsbtnGotoPreviousPersonInList,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoNextPersonInList, _tsbtnGotoNextPersonInList,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoLastPersonInList, _tsbtnGotoLastPerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoPreviousPerson, _tsGotoPreviousPerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoNextPerson, tsGotoNextPerson, DialogEnableConstraintMask);

                // The picture toolbar commands use the same DialogEnableConstraintMask as the
                // person toolbar. They are enabled and disabled by the same dialog rule, not by
                // whether the person has a picture.
                base.AddCommand(ApplicationCommands.AddImageForPerson, _tsbtnAddImagePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.RemoveImageFromPerson, _tsbtnRemoveImagePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.CutImageOfPerson, _tsbtnCutImagePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.CutResetImageOfPerson, _tsbtnCutResetPicturePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.RotateImageOfPersonLeft, _tsbtnRotatePictureLeftPerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.RotateImageOfPersonRight, _tsbtnRotatePictureRightPerson,
                    DialogEnableConstraintMask);

                // The menu items repeat the toolbar registrations command by command. A new
                // command that should appear in both the toolbar and the menu needs an entry in
                // both blocks.
                base.AddCommand(ApplicationCommands.CreateNewPerson, _menuItemNewPerson, DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.DeleteCurrentPerson, _menuItemDeletePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.ShowPersonInGraphics, _menuItemGraphicView,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.AddImageForPerson, _menuItemAddImagePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.RemoveImageFromPerson, _menuItemRemoveImagePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.CutImageOfPerson, _menuItemCutImagePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.CutResetImageOfPerson, _menuItemCutResetPicturePerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.RotateImageOfPersonLeft, _menuItemRotatePictureLeftPerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.RotateImageOfPersonRight, _menuItemRotatePictureRightPerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.ShowPersonList, _menuItemPersonList, DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoStammhalter, _menuItemGotoHomepage,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoFirstPersonInList, _menuItemGotoFirstPerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoPreviousPersonInList, _menuItemGotoPreviousPersonInList,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoNextPersonInList, _menuItemGotoNextPersonInList,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoLastPersonInList, _menuItemGotoLastPerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoPreviousPerson, _menuItemGotoPreviousPerson,
                    DialogEnableConstraintMask);
                base.AddCommand(ApplicationCommands.GotoNextPerson, _menuItemGotoNextPerson,
                    DialogEnableConstraintMask);

                // These commands have no toolbar button or menu item in this dialog. They are
                // registered without an invoker so the dialog can still handle and enable them.
                // They are bound to the ribbon below.
                base.AddCommandWithoutInvoker(ApplicationCommands.CreateNewEvent);
                base.AddCommandWithoutInvoker(ApplicationCommands.CreateNewAddress);
                base.AddCommandWithoutInvoker(ApplicationCommands.AddNewContact);
                base.AddCommandWithoutInvoker(ApplicationCommands.AddRelative);

                // Event picture commands are registered separately from the person picture
                // commands, even though the operations are the same. Each set acts on its own
                // picture.
                base.AddCommandWithoutInvoker(ApplicationCommands.AddEventImage);
                base.AddCommandWithoutInvoker(ApplicationCommands.RemoveEventImage);
                base.AddCommandWithoutInvoker(ApplicationCommands.CutEventImage);
                base.AddCommandWithoutInvoker(ApplicationCommands.CutResetImageOfEvent);
                base.AddCommandWithoutInvoker(ApplicationCommands.RotateImageOfEventRight);
                base.AddCommandWithoutInvoker(ApplicationCommands.RotateImageOfEventLeft);

                // Address picture commands follow the same six-operation pattern as the event
                // pictures. Their command names use the spelling "Adress" and must be referenced
                // exactly as written.
                base.AddCommandWithoutInvoker(ApplicationCommands.AddAdressImage);
                base.AddCommandWithoutInvoker(ApplicationCommands.RemoveAdressImage);
                base.AddCommandWithoutInvoker(ApplicationCommands.CutAdressImage);
                base.AddCommandWithoutInvoker(ApplicationCommands.CutResetImageOfAdress);
                base.AddCommandWithoutInvoker(ApplicationCommands.RotateImageOfAdressRight);
                base.AddCommandWithoutInvoker(ApplicationCommands.RotateImageOfAdressLeft);

                // The map commands also have no invoker in this dialog, so the ribbon is their
                // only trigger here.
                base.AddCommandWithoutInvoker(ApplicationCommands.ShowAllEventlocationsOnMap);
                base.AddCommandWithoutInvoker(ApplicationCommands.ShowAllAddressesOnMap);

                //Ribbon Config

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPersonDialog, "Index_0");

                // The first three ribbon bindings and the person management binding use fixed
                // "Index_" keys rather than the command name as the ribbon key. Renaming those
                // ribbon items breaks these bindings, while the command names stay unaffected.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPersonDialogEvent,
                    "Index_1");

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPersonDialogAddress,
                    "Index_2");

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowPersonManagement,
                    "Index_64");

                // From here on, the ribbon key passed is the command name itself. The ribbon item
                // must carry exactly that name for the binding to find it.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CreateNewPerson,
                    ApplicationCommands.CreateNewPerson);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.DeleteCurrentPerson,
                    ApplicationCommands.DeleteCurrentPerson);

                // CreateNewEvent, CreateNewAddress, AddNewContact and AddRelative were registered
                // above without an invoker. This ribbon binding is what makes them reachable by
                // the user.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CreateNewEvent,
                    ApplicationCommands.CreateNewEvent);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CreateNewAddress,
                    ApplicationCommands.CreateNewAddress);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AddNewContact,
                    ApplicationCommands.AddNewContact);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AddRelative,
                    ApplicationCommands.AddRelative);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowPersonInGraphics,
                    ApplicationCommands.ShowPersonInGraphics);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AddImageForPerson,
                    ApplicationCommands.AddImageForPerson);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RemoveImageFromPerson,
                    ApplicationCommands.RemoveImageFromPerson);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutImageOfPerson,
                    ApplicationCommands.CutImageOfPerson);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutResetImageOfPerson,
                    ApplicationCommands.CutResetImageOfPerson);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfPersonLeft,
                    ApplicationCommands.RotateImageOfPersonLeft);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfPersonRight,
                    ApplicationCommands.RotateImageOfPersonRight);

                // The event and address picture bindings pair up with the invoker-less
                // registrations above. Removing a registration there leaves its ribbon item bound
                // to a command this dialog does not register.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AddEventImage,
                    ApplicationCommands.AddEventImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RemoveEventImage,
                    ApplicationCommands.RemoveEventImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutEventImage,
                    ApplicationCommands.CutEventImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutResetImageOfEvent,
                    ApplicationCommands.CutResetImageOfEvent);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfEventLeft,
                    ApplicationCommands.RotateImageOfEventLeft);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfEventRight,
                    ApplicationCommands.RotateImageOfEventRight);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AddAdressImage,
                    ApplicationCommands.AddAdressImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RemoveAdressImage,
                    ApplicationCommands.RemoveAdressImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutAdressImage,
                    ApplicationCommands.CutAdressImage);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CutResetImageOfAdress,
                    ApplicationCommands.CutResetImageOfAdress);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfAdressLeft,
                    ApplicationCommands.RotateImageOfAdressLeft);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RotateImageOfAdressRight,
                    ApplicationCommands.RotateImageOfAdressRight);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowAllEventlocationsOnMap,
                    ApplicationCommands.ShowAllEventlocationsOnMap);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowAllAddressesOnMap,
                    ApplicationCommands.ShowAllAddressesOnMap);

                // The navigation commands are bound to the ribbon in addition to the toolbar
                // button and menu item registered above. All three surfaces run the same command.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowPersonList,
                    ApplicationCommands.ShowPersonList);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoStammhalter,
                    ApplicationCommands.GotoStammhalter);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoFirstPersonInList,
                    ApplicationCommands.GotoFirstPersonInList);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoLastPersonInList,
                    ApplicationCommands.GotoLastPersonInList);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoNextPersonInList,
                    ApplicationCommands.GotoNextPersonInList);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPreviousPersonInList,
                    ApplicationCommands.GotoPreviousPersonInList);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoNextPerson,
                    ApplicationCommands.GotoNextPerson);

                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPreviousPerson,
                    ApplicationCommands.GotoPreviousPerson);

                // fixe Enable-Bedingung der Commands
                AutoEnableCommands(_autoEnabledCommands);
            }
        }


        /// <summary>
        /// The string must match the command name registered in AddCommands. The handler is found
        /// by this name, not by the method name.
        /// </summary>
        [CommandHandler("CreateNewPerson")]
        public void personNewPersonHandler(object sender, EventArgs e)
        {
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
            using (LogManager.GetTracer(log))
            {
                ((TabControl)_tabControlPersonDetails).SelectedTab = _tabPageEvents;
                ((TabControl)_tabControlEvents).SelectedTab = _tabPageEvent;

                // NewEvent runs only after both tab switches, so the event editor is already on
                // screen when the new event is created.
                NewEvent();
            }
        }
    }
}
