/*
 * Lets the user pick people to link to a base person under one relationship role, in a modal
 * dialog. SelectRelatives builds the form through its private constructor, shows it inside an
 * InfoPanelPopup and, on OK, hands back SelectedRole and SelectedPersons. On Load the handlers are
 * wired, the texts localized and the role set to match the default radio button, and each later
 * role switch clears the chosen people. A plus click asks the shared PersonService for candidates
 * of the checked role, lets the user pick in a person list dialog, fills the relatives list and
 * rebinds the grid. A minus click removes the selected rows, and the grid selection decides
 * whether OK and minus are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.dialog.anwendungsdialog.person.list;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.service;

namespace com.mivenia.family.dialog.anwendungsdialog.person.relative
{
    public class DlgAddRelative : SimpleDialog
    {

        #region Fields

        /// <summary>
        /// Assigned first in the static constructor. Every method of the type opens a tracer with
        /// it, so nothing may run before it is set.
        /// </summary>
        private static readonly ILog Logger;
        /// <summary>
        /// Supplies the candidate lists for each role in PlusClick and is also handed to each hover
        /// tooltip.
        /// </summary>
        private static readonly IPersonService PersonService;
        private static readonly ILocationService LocationService;
        /// <summary>
        /// The person the relatives are chosen for. It is passed to every candidate query, and its
        /// Name is filled into every selection question.
        /// </summary>
        private readonly IPerson currentPerson;
        /// <summary>
        /// Holds the current selection as DTOs and is the only source of SelectedPersons.
        /// ResetSelection and each plus click empty it, PlusClick fills it, and MinusClick removes
        /// from it.
        /// </summary>
        private readonly List<IPersonDto> relatives = new List<IPersonDto>();
        /// <summary>
        /// Holds the role returned on OK. The friend handler sets it to null, and each of the other
        /// radio handlers sets it to a fixed role object.
        /// </summary>
        private RoleOfRelationship selectedRole;
        private IContainer components;
        private Button btnOk;
        private Button btnCancel;
        private GroupBox grpRole;
        private RadioButton optFriend;
        private RadioButton optPartner;
        private RadioButton optChild;
        private RadioButton optSibling;
        private RadioButton optParent;
        private GroupBox grpAddedPersons;
        private Label lbl;
        /// <summary>
        /// The plus button starts a new candidate selection, and the minus button removes the
        /// selected grid rows.
        /// </summary>
        private PlusMinusControl ctrlPlusMinus;
        /// <summary>
        /// Bound to bindingSource by the designer, then rebound to a new SortableBindingList on
        /// each plus click.
        /// </summary>
        private DataGridView grdRelatives;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colPlaceOfBirth;
        private DataGridViewTextBoxColumn colDateOfBirth;
        /// <summary>
        /// Its DataSource is the IPersonDto type, so the grid has a schema before any data exists.
        /// It is created with the components container and disposed through it.
        /// </summary>
        private BindingSource bindingSource;

        #endregion

        #region Interface

        /// <summary>
        /// Shows the dialog modally and returns the chosen people. The role is written back only
        /// when the user confirms with OK. On cancel the caller gets an empty list and its role is
        /// left unchanged. For the friend option the returned role is null.
        /// </summary>
        public static IEnumerable<IPerson> SelectRelatives(IPerson basePerson, ref RoleOfRelationship role)
        {
            // The tracer scope spans the whole modal display, not just the construction.
            using (LogManager.GetTracer(Logger))
            {
                var dlg = new DlgAddRelative(basePerson);
                // The result tested below is the one returned by the popup's ShowDialog.
                var popup = new InfoPanelPopup(dlg, ResourceIds.Dialog_AddRelative_Info, ResourceIds.Dialog_AddRelative_Info, ResourceIds.Dialog_AddRelative_InfoHeadline);
                if (popup.ShowDialog() == DialogResult.OK)
                {
                    // Because role is a ref parameter, the caller's variable changes only in this
                    // branch.
                    role = dlg.SelectedRole;
                    // The returned sequence is the lazy iterator, so it still refers to this
                    // dialog instance and reads its relatives list when the caller enumerates it.
                    return dlg.SelectedPersons;
                }
                // Any result other than OK ends up here with a new, empty list.
                return new List<IPerson>();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is a lazy iterator over the live relatives list, so it yields whatever the list
        /// holds when the caller enumerates it, not a snapshot taken when the dialog closed.
        /// </summary>
        internal IEnumerable<IPerson> SelectedPersons
        {
            get
            {
                // Each DTO is unwrapped to its IPerson, in list order.
                foreach (IPersonDto dto in relatives)
                {
                    yield return dto.EncapsulatedPerson;
                }
            }
        }

        /// <summary>
        /// Written by Load and by the radio handlers. SelectRelatives reads it after OK.
        /// </summary>
        public RoleOfRelationship SelectedRole
        {
            get { return selectedRole; }
            set { selectedRole = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The instance is built only through SelectRelatives. The base person is kept so each
        /// candidate query and selection prompt can refer to it.
        /// </summary>
        private DlgAddRelative(IPerson basePerson)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Must come before the grid styling and the field assignment below, because
                // grdRelatives is only created inside InitializeComponent.
                InitializeComponent();
                GridFormatter.ApplyDefaultGridStyle(grdRelatives);
                
                currentPerson = basePerson;
            }

            // Wiring and initial state are done on Load, after the designer code has set up every
            // control.
            this.Load += DlgAddRelative_Load;
        }

        /// <summary>
        /// The services are resolved once for the type and shared by all instances, including the
        /// static hover handler. Logger is assigned before the tracer is opened, because the tracer
        /// needs it.
        /// </summary>
        static DlgAddRelative()
        {
            ILog logger = LogManager.GetLogger(typeof(DlgAddRelative));
            Logger = logger;
            using (LogManager.GetTracer(Logger))
            {
                // Runs when the type is first used, so DialogManagerBase.Instanz must be able to
                // provide both services by then.
                IPersonService ps = DialogManagerBase.Instanz.GetService<IPersonService>();
                PersonService = ps;
                LocationService = DialogManagerBase.Instanz.GetService<ILocationService>();
                // Registers a sort method for the date-of-birth column of the binding list type
                // the grid is bound to.
                GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonDto>),
                    "dateOfBirth", null);
            }
        }

        #endregion

        #region Events

        private void DlgAddRelative_Load(object sender, EventArgs e)
        {
            // The plus/minus handlers are attached here rather than in the designer code.
            ctrlPlusMinus.MinusClick += PlusMinus_MinusClick;
            ctrlPlusMinus.PlusClick += PlusMinus_PlusClick;
            // This overrides the designer setting of MultiSelect = false, so the minus button can
            // remove several rows at once.
            grdRelatives.MultiSelect = true;
            // This handler is the only code that enables OK and minus again.
            grdRelatives.SelectionChanged += grdRelatives_SelectionChanged;

            // Hover events on the grid go to the static handler, which gets only the sender.
            new DelayedMouseHover(grdRelatives).MouseHover += grdRelatives_MouseHover;

            // Applies the localized texts, replacing the German defaults set by the designer.
            LanguageChangedEventReaction();
            // OK and minus start disabled. Only a grid selection enables them again.
            ControlState.Enablement.Vote("FormOk", btnOk, false);
            ControlState.Enablement.Vote("FormOk", ctrlPlusMinus.MinusButton, false);
            // Starts from an empty relatives list and grid, with OK voted off once more.
            ResetSelection();
            // The designer checks optParent before its CheckedChanged handler is attached, so that
            // handler never runs for the default. The matching role has to be set here.
            SelectedRole = Eltern.Objekt;
        }

        private void PlusMinus_MinusClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Each selected row is removed from both the backing list and the grid, so
                // SelectedPersons and the display stay in step.
                foreach (DataGridViewRow row in grdRelatives.SelectedRows)
                {
                    // Rows without an IPersonDto item leave relatives untouched, but they are
                    // still removed from the grid.
                    if (row.DataBoundItem is IPersonDto dto)
                    {
                        relatives.Remove(dto);
                    }
                    grdRelatives.Rows.Remove(row);
                }
            }
        }

        private void PlusMinus_PlusClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Each plus click replaces the previous selection instead of adding to it. Only
                // one radio button can be checked, so only one of the branches below runs.
                relatives.Clear();

                // The child branch is the only multi-select branch that uses the common "choose"
                // label for the picker's button, and the others use role-specific labels. Each
                // picked IPerson is wrapped in a new PersonDto.
                if (optChild.Checked)
                {
                    foreach (IPerson kind in DlgSimplePersonList.SelectMultiplePersons(PersonService.ChildCandidates(currentPerson),
                        ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_ChildSelectionHeadline),
                        ResourceManager.GetMessage(ResourceIds.Dialog_AddRelative_ChildSelectionQuestion,
                            currentPerson.Name), ResourceManager.GetLabel(ResourceIds.Common_Choose)))
                    {
                        relatives.Add(new PersonDto(kind));
                    }
                }

                // Same flow as for children, with candidates from SiblingCandidates.
                if (optSibling.Checked)
                {
                    foreach (IPerson sibling in DlgSimplePersonList.SelectMultiplePersons(PersonService.SiblingCandidates(currentPerson),
                        ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_SiblingSelectionHeadline),
                        ResourceManager.GetMessage(ResourceIds.Dialog_AddRelative_SiblingSelectionQuestion,
                            currentPerson.Name), ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_SiblingSelectionButton)))
                    {
                        relatives.Add(new PersonDto(sibling));
                    }
                }

                if (optPartner.Checked)
                {
                    // Partner is the only single-choice role. A null result means nothing was
                    // picked, and the list stays empty.
                    IPerson partner = DlgSimplePersonList.SelectSinglePerson(PersonService.PartnerCandidates(currentPerson),
                        ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_PartnerSelectionHeadline),
                        ResourceManager.GetMessage(ResourceIds.Dialog_AddRelative_PartnerSelectionQuestion,
                            currentPerson.Name), ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_PartnerSelectionButton));
                    // Without this check a null person would be wrapped and shown as a row.
                    if (partner != null)
                    {
                        relatives.Add(new PersonDto(partner));
                    }
                }

                // Parent candidates come from ParentCandidates. This is the role selected by
                // default.
                if (optParent.Checked)
                {
                    foreach (IPerson parent in DlgSimplePersonList.SelectMultiplePersons(PersonService.ParentCandidates(currentPerson),
                        ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_ParentSelectionHeadline),
                        ResourceManager.GetMessage(ResourceIds.Dialog_AddRelative_ParentSelectionQuestion,
                            currentPerson.Name), ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_ParentSelectionButton)))
                    {
                        relatives.Add(new PersonDto(parent));
                    }
                }

                // Friends are picked like the other multi-select roles, but the role stays null.
                if (optFriend.Checked)
                {
                    foreach (IPerson friend in DlgSimplePersonList.SelectMultiplePersons(PersonService.FriendCandidates(currentPerson),
                        ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_FriendSelectionHeadline),
                        ResourceManager.GetMessage(ResourceIds.Dialog_AddRelative_FriendSelectionQuestion,
                            currentPerson.Name), ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_FriendSelectionButton)))
                    {
                        relatives.Add(new PersonDto(friend));
                    }
                }
                // The grid is rebound to a fresh sortable copy of the list. Later removals from
                // the grid do not go through this copy back into relatives, which is why
                // MinusClick updates both.
                grdRelatives.DataSource = CreateBindingListFromPersons(relatives);
            }
        }

        /// <summary>
        /// Copies the DTOs into a new list. Empty input gives an empty list.
        /// </summary>
        private static SortableBindingList<IPersonDto> CreateBindingListFromPersons(
            IEnumerable<IPersonDto> iter)
        {
            using (LogManager.GetTracer(Logger))
            {
                var bl = new SortableBindingList<IPersonDto>();
                // The list keeps the order of relatives, so the grid shows the picker's order
                // until the user sorts a column.
                foreach (var personDto in iter)
                {
                    bl.Add(personDto);
                }
                return bl;
            }
        }

        /// <summary>
        /// Called whenever the role changes, so people picked for one relationship can never be
        /// returned under another.
        /// </summary>
        private void ResetSelection()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Clearing the list here keeps SelectedPersons empty after a role switch, even if
                // the grid still has a binding.
                relatives.Clear();
                // Clears the grid rows as well, so the grid shows no people from the previous
                // role.
                grdRelatives.Rows.Clear();
                // OK stays disabled until rows exist and one is selected again.
                ControlState.Enablement.Vote("FormOk", btnOk, false);
            }
        }

        /// <summary>
        /// btnOk is also the form's AcceptButton, as set in InitializeComponent.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The OK result is set before Close, so it is already in place while the form
                // closes.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// btnCancel is the form's CancelButton, so Escape leads here as well.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Sealed, because it is also called from Load. The base implementation runs after the
        /// texts of this dialog have been set.
        /// </summary>
        protected sealed override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(Logger))
            {
                grpRole.Text = ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_RoleGroupBox);
                optParent.Text = ResourceManager.GetLabel(ResourceIds.Common_Parent);
                optSibling.Text = ResourceManager.GetLabel(ResourceIds.Common_Sibling);
                optChild.Text = ResourceManager.GetLabel(ResourceIds.Common_Child);
                optPartner.Text = ResourceManager.GetLabel(ResourceIds.Common_Partner);
                optFriend.Text = ResourceManager.GetLabel(ResourceIds.Common_Friend);
                grpAddedPersons.Text = ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_AddedRelativeBox);
                lbl.Text = ResourceManager.GetLabel(ResourceIds.Dialog_AddRelative_AddedRelativeLabel);
                btnCancel.Text = ResourceManager.GetLabel(ResourceIds.Common_Cancel);
                btnOk.Text = ResourceManager.GetLabel(ResourceIds.Common_Ok);
                // The plus/minus control takes resource ids rather than text and resolves them
                // itself in UpdateResources, so the ids must be set first.
                ctrlPlusMinus.PlusHelpTextResourceId =
                    ResourceIds.Dialog_AddRelative_AddedRelativeBox_AddRelativeTooltip.ToString();
                // Both help text ids are built by calling ToString on ResourceIds members.
                ctrlPlusMinus.MinusHelpTextResourceId =
                    ResourceIds.Dialog_AddRelative_AddedRelativeBox_RemoveRelativeTooltip.ToString();
                ctrlPlusMinus.UpdateResources();
                // The hover help for OK and Cancel is resolved through ControlHelper rather than
                // set as button text.
                ControlHelper.HelpText(btnOk, ResourceManager.GetLabel(ResourceIds.Common_OkHint));
                ControlHelper.HelpText(btnCancel, ResourceManager.GetLabel(ResourceIds.Common_CancelHint));

                base.LanguageChangedEventReaction();
            }
        }

        private void grdRelatives_SelectionChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The minus vote must come first. The OK vote below reads the minus button's
                // Enabled state, so OK is enabled only while at least one row is selected.
                ControlState.Enablement.Vote("FormOk", ctrlPlusMinus.MinusButton, grdRelatives.SelectedRows.Count > 0);
                ControlState.Enablement.Vote("FormOk", btnOk, ctrlPlusMinus.MinusButton.Enabled);
            }
        }

        /// <summary>
        /// This handler is static and uses only the shared services. Hovering outside a person row
        /// does nothing.
        /// </summary>
        private static void grdRelatives_MouseHover(object sender)
        {
            using(LogManager.GetTracer(Logger))
            {
                // The handler returns unless the sender is a DataGridView and HoveredItem(1)
                // yields an IPersonDto.
                if (!(sender is DataGridView dgv && dgv.HoveredItem(1) is IPersonDto person))
                {
                    return;
                }
                // Opens a tooltip window for the hovered person at the current cursor position.
                DlgPersonTip tip = new DlgPersonTip(Cursor.Position, PersonService, LocationService, person.EncapsulatedPerson); 
                tip.Show();
            }
        }

        /// <summary>
        /// A radio button raises CheckedChanged both when it is checked and when it is unchecked.
        /// ResetSelection can safely run twice per switch, because it only clears state.
        /// </summary>
        private void optSibling_CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ResetSelection();
                // The handler does not check optSibling.Checked, so it also assigns its role when
                // the button is unchecked. The role left in place is the one from whichever
                // handler runs last.
                SelectedRole = Geschwister.GeschwisterObjekt;
            }
        }

        private void optChild_CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ResetSelection();
                // Same pattern as the sibling handler, with the Kind role.
                SelectedRole = Kind.Objekt;
            }
        }

        private void optPartner_CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ResetSelection();
                // Same pattern, with the partner role object from PartnerBase.
                SelectedRole = PartnerBase.PartnerObjekt;
            }
        }

        private void optFriend_CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ResetSelection();
                // Friends have no relationship role, so null is what SelectRelatives hands back
                // for them.
                SelectedRole = null;
            }
        }

        private void optParent_CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ResetSelection();
                // Sets the same role that Load assigns for the designer default.
                SelectedRole = Eltern.Objekt;
            }
        }

        #endregion

        #region Automatically Generated Code

        /// <summary>
        /// Disposes the designer components, including the binding source, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Guards against a form whose InitializeComponent never created the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout with German placeholder texts, wires the Click and CheckedChanged
        /// handlers, and checks optParent before its handler is attached. AutoGenerateColumns is
        /// off, so only the three columns appear. They bind through DataPropertyName to the DTO
        /// properties name, placeOfBirth and dateOfBirth, the last matching the key passed to
        /// RegisterSortMethod in the static constructor. OK and Cancel are also made the form's
        /// Accept and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources =
                new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(DlgAddRelative));
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.grpRole = new GroupBox();
            this.optFriend = new RadioButton();
            this.optPartner = new RadioButton();
            this.optChild = new RadioButton();
            this.optSibling = new RadioButton();
            this.optParent = new RadioButton();
            this.grpAddedPersons = new GroupBox();
            this.grdRelatives = new DataGridView();
            this.colName = new DataGridViewTextBoxColumn();
            this.colPlaceOfBirth = new DataGridViewTextBoxColumn();
            this.colDateOfBirth = new DataGridViewTextBoxColumn();
            this.bindingSource = new BindingSource(this.components);
            this.lbl = new Label();
            this.ctrlPlusMinus = new PlusMinusControl();
            this.grpRole.SuspendLayout();
            this.grpAddedPersons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRelatives)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(378, 160);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += btnOk_Click;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Abbruch";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += btnCancel_Click;
            // 
            // grpRole
            // 
            this.grpRole.Controls.Add(this.optFriend);
            this.grpRole.Controls.Add(this.optPartner);
            this.grpRole.Controls.Add(this.optChild);
            this.grpRole.Controls.Add(this.optSibling);
            this.grpRole.Controls.Add(this.optParent);
            this.grpRole.Location = new System.Drawing.Point(12, 12);
            this.grpRole.Name = "grpRole";
            this.grpRole.Size = new System.Drawing.Size(112, 144);
            this.grpRole.TabIndex = 3;
            this.grpRole.TabStop = false;
            this.grpRole.Text = "Rolle";
            // 
            // optFriend
            // 
            this.optFriend.AutoSize = true;
            this.optFriend.Location = new System.Drawing.Point(14, 121);
            this.optFriend.Name = "optFriend";
            this.optFriend.Size = new System.Drawing.Size(64, 17);
            this.optFriend.TabIndex = 4;
            this.optFriend.Text = "Freund";
            this.optFriend.UseVisualStyleBackColor = true;
            this.optFriend.CheckedChanged += optFriend_CheckedChanged;
            // 
            // optPartner
            // 
            this.optPartner.AutoSize = true;
            this.optPartner.Location = new System.Drawing.Point(14, 96);
            this.optPartner.Name = "optPartner";
            this.optPartner.Size = new System.Drawing.Size(59, 17);
            this.optPartner.TabIndex = 3;
            this.optPartner.Text = "Partner";
            this.optPartner.UseVisualStyleBackColor = true;
            this.optPartner.CheckedChanged += optPartner_CheckedChanged;
            // 
            // optChild
            // 
            this.optChild.AutoSize = true;
            this.optChild.Location = new System.Drawing.Point(14, 71);
            this.optChild.Name = "optChild";
            this.optChild.Size = new System.Drawing.Size(55, 17);
            this.optChild.TabIndex = 2;
            this.optChild.Text = "Kind";
            this.optChild.UseVisualStyleBackColor = true;
            this.optChild.CheckedChanged += optChild_CheckedChanged;
            // 
            // optSibling
            // 
            this.optSibling.AutoSize = true;
            this.optSibling.Location = new System.Drawing.Point(14, 46);
            this.optSibling.Name = "optSibling";
            this.optSibling.Size = new System.Drawing.Size(83, 17);
            this.optSibling.TabIndex = 1;
            this.optSibling.Text = "Geschwister";
            this.optSibling.UseVisualStyleBackColor = true;
            this.optSibling.CheckedChanged += optSibling_CheckedChanged;
            // 
            // optParent
            // 
            this.optParent.AutoSize = true;
            this.optParent.Checked = true;
            this.optParent.Location = new System.Drawing.Point(14, 21);
            this.optParent.Name = "optParent";
            this.optParent.Size = new System.Drawing.Size(52, 17);
            this.optParent.TabIndex = 0;
            this.optParent.TabStop = true;
            this.optParent.Text = "Eltern";
            this.optParent.UseVisualStyleBackColor = true;
            this.optParent.CheckedChanged += optParent_CheckedChanged;
            // 
            // grpAddedPersons
            // 
            this.grpAddedPersons.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.grpAddedPersons.Controls.Add(this.grdRelatives);
            this.grpAddedPersons.Controls.Add(this.lbl);
            this.grpAddedPersons.Controls.Add(this.ctrlPlusMinus);
            this.grpAddedPersons.Location = new System.Drawing.Point(130, 12);
            this.grpAddedPersons.Name = "grpAddedPersons";
            this.grpAddedPersons.Size = new System.Drawing.Size(323, 142);
            this.grpAddedPersons.TabIndex = 4;
            this.grpAddedPersons.TabStop = false;
            this.grpAddedPersons.Text = ResourceIds.Dialog_AddRelative_AddedRelativeBox.ToString();
            // 
            // grdRelatives
            // 
            this.grdRelatives.AllowUserToAddRows = false;
            this.grdRelatives.AllowUserToDeleteRows = false;
            this.grdRelatives.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grdRelatives.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grdRelatives.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.grdRelatives.AutoGenerateColumns = false;
            this.grdRelatives.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grdRelatives.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.grdRelatives.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grdRelatives.BorderStyle = BorderStyle.None;
            this.grdRelatives.CausesValidation = false;
            this.grdRelatives.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.grdRelatives.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.grdRelatives.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdRelatives.Columns.AddRange(new DataGridViewColumn[] {
            this.colName,
            this.colPlaceOfBirth,
            this.colDateOfBirth});
            this.grdRelatives.DataSource = this.bindingSource;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.grdRelatives.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdRelatives.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.grdRelatives.Location = new System.Drawing.Point(9, 47);
            this.grdRelatives.MultiSelect = false;
            this.grdRelatives.Name = "dataGridView1";
            this.grdRelatives.ReadOnly = true;
            this.grdRelatives.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.grdRelatives.RowHeadersVisible = false;
            this.grdRelatives.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdRelatives.ShowCellErrors = false;
            this.grdRelatives.ShowCellToolTips = false;
            this.grdRelatives.ShowEditingIcon = false;
            this.grdRelatives.ShowRowErrors = false;
            this.grdRelatives.Size = new System.Drawing.Size(308, 89);
            this.grdRelatives.TabIndex = 93;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "name";
            this.colName.HeaderText = "name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colPlaceOfBirth
            // 
            this.colPlaceOfBirth.DataPropertyName = "placeOfBirth";
            this.colPlaceOfBirth.HeaderText = "placeOfBirth";
            this.colPlaceOfBirth.Name = "colPlaceOfBirth";
            this.colPlaceOfBirth.ReadOnly = true;
            // 
            // colDateOfBirth
            // 
            this.colDateOfBirth.DataPropertyName = "dateOfBirth";
            this.colDateOfBirth.HeaderText = "dateOfBirth";
            this.colDateOfBirth.Name = "colDateOfBirth";
            this.colDateOfBirth.ReadOnly = true;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IPersonDto);
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Location = new System.Drawing.Point(6, 23);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(190, 13);
            this.lbl.TabIndex = 1;
            this.lbl.Text = "Die folgenden Verwandten werden angelegt:";
            // 
            // ctrlPlusMinus
            // 
            this.ctrlPlusMinus.Location = new System.Drawing.Point(210, 20);
            this.ctrlPlusMinus.MaximumSize = new System.Drawing.Size(32, 16);
            this.ctrlPlusMinus.MinimumSize = new System.Drawing.Size(32, 16);
            this.ctrlPlusMinus.MinusEnabled = true;
            this.ctrlPlusMinus.MinusHelpTextResourceId = null;
            this.ctrlPlusMinus.MinusVisible = true;
            this.ctrlPlusMinus.Name = "ctrlPlusMinus";
            this.ctrlPlusMinus.PlusEnabled = true;
            this.ctrlPlusMinus.PlusHelpTextResourceId = null;
            this.ctrlPlusMinus.PlusVisible = true;
            this.ctrlPlusMinus.RightToLeft = RightToLeft.No;
            this.ctrlPlusMinus.Size = new System.Drawing.Size(32, 16);
            this.ctrlPlusMinus.TabIndex = 0;
            // 
            // DlgAddRelative
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(465, 195);
            this.ControlBox = true;
            this.Controls.Add(this.grpAddedPersons);
            this.Controls.Add(this.grpRole);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(481, 233);
            this.Name = "DlgAddRelative";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Verwandte hinzufügen";
            this.grpRole.ResumeLayout(false);
            this.grpRole.PerformLayout();
            this.grpAddedPersons.ResumeLayout(false);
            this.grpAddedPersons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRelatives)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
