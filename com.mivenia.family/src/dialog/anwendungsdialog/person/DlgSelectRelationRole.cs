/*
 * Shows two persons side by side and lets the user pick, from a combo box, the role the relative
 * holds toward ego. The constructor builds the controls, fills the relative and ego panels (name,
 * age, life data, birth name, residence, photo), and then fills the role list for the relative's
 * gender. Each combo entry is a gender-specific label, and neuedict maps that label back to the
 * male nominative. OK stays disabled until a role is selected. Verwandtschaftsrolle turns the
 * selected text back into a RoleOfRelationship through neuedict and RoleOfRelationship.FromString.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.grosseltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase.grossOnkelBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.cousinBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase.grossNeffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.schwager;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.enkel;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.schwiegerkinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.person.verwandschaft.partner.schwiegereltern;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    /// <summary>
    /// Dialog zur Auswahl der Rolle des Angehörigen im Verhältnis zum Kontext-Angehörigen.
    /// </summary>
    public class DlgSelectRelationRole : Form
    {
        /// <summary>
        /// One static logger for the class; every handler and initializer opens a tracer scope on
        /// it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgSelectRelationRole));

        /// <summary>
        /// Supplies the PictureService that feeds both read-only photo boxes.
        /// </summary>
        private readonly IPersonService personService;
        /// <summary>
        /// Resolves each person's PrimaryAddress.LocationId into the residence text.
        /// </summary>
        private readonly ILocationService locationService;
        /// <summary>
        /// The context person shown in the lower group box; every offered role is read as the
        /// relative's role toward this person.
        /// </summary>
        private readonly IPerson ego;
        /// <summary>
        /// The person whose role is chosen; its gender picks the label forms, and its CanBe checks
        /// decide which conditional roles appear.
        /// </summary>
        private readonly IPerson relative;

        /// <summary>
        /// Released in Dispose only when it is not null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Disabled in the designer and enabled only by OnComboBoxSelectedIndexChanged; it is also
        /// the form's AcceptButton.
        /// </summary>
        private Button fbtn_OK;
        private Button fbtn_Cancel;
        private GroupBox fgrpbx_Relative;
        /// <summary>
        /// Its Left and Width position the birth-name label beside it.
        /// </summary>
        private Label fltxt_Relative;
        private Label fltxt_Lived;
        private Label fltxt_Age;
        private Label fltxt_BirthName;
        private PictureBox fpicb_Relative;
        private GroupBox fgrpbx_Relationship;
        private Label fltxt_RelationshipRole;
        private Label fltxt_RelationshipLabel;
        /// <summary>
        /// Uses DropDownList style, so its Text can only be one of the labels added by AddNeueRolle
        /// or empty. Those labels are the keys of neuedict.
        /// </summary>
        private ComboBox fcmob_RelationshipRole;
        private GroupBox fgrpbx_Ego;
        private Label fltxt_Ego;
        private Label fltxt_EgoLived;
        private Label fltxt_EgoBirthName;
        private Label fltxt_EgoAge;
        private PictureBox fpicb_Ego;
        /// <summary>
        /// Maps each gender-specific role label shown in the combo box to the role's male
        /// nominative, the form RoleOfRelationship.FromString receives.
        /// </summary>
        private readonly IDictionary<string, string> neuedict = new Dictionary<string, string>();
        /// <summary>
        /// Receives the relative's residence text in InitializeForms.
        /// </summary>
        private Label fltxt_Label;
        /// <summary>
        /// Receives ego's residence text in InitializeForms.
        /// </summary>
        private Label fltxt_EgoLabel;

        /// <summary>
        /// Initialisiert ein Objekt dieses Typs.
        /// </summary>
        /// <param name="personService">Der Personenservice.</param>
        /// <param name="locationService">Der Ortsservice.</param>
        /// <param name="ego">Der Kontext-Angehörige.</param>
        /// <param name="relative">Der auszuwählende Angehörige.</param>
        public DlgSelectRelationRole(IPersonService personService, ILocationService locationService, IPerson ego, IPerson relative)
        {
            // The tracer scope covers the whole construction and is disposed when the block ends.
            using (LogManager.GetTracer(log))
            {
                this.personService = personService;
                this.locationService = locationService;
                this.ego = ego;
                // The persons are stored before InitializeRolesList runs, because that method
                // reads relative and ego from these fields rather than from its parameters.
                this.relative = relative;
                // InitializeComponent must run first: InitializeForms and InitializeRolesList
                // write into controls it creates.
                InitializeComponent();
                InitializeForms(ego, relative);
                // The list is built for the relative's gender, because the role describes the
                // relative, not ego.
                InitializeRolesList(relative.Geschlecht);
            }
        }

        /// <summary>
        /// Ruft die ausgewählte Rolle des Angehörigen im Verhältnis zum Kontext-Angehörigen ab.
        /// </summary>
        public RoleOfRelationship Verwandtschaftsrolle => RoleOfRelationship.FromString(neuedict[fcmob_RelationshipRole.Text]);

        /// <summary>
        /// Behandelt Klick-Ereignisse des 'Abbrechen'-Buttons.
        /// </summary>
        /// <param name="sender">Das auslösende Objekt.</param>
        /// <param name="e">Zusätzliche Ereignis-Argumente.</param>
        private void OnButtonCancelClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // The designer gives this button DialogResult.Cancel, so the form result is
                // already set when Close runs. The Esc key reaches it through CancelButton.
                Close();
            }
        }

        /// <summary>
        /// Behandelt Klick-Ereignisse des 'Ok'-Buttons.
        /// </summary>
        /// <param name="sender">Das auslösende Objekt.</param>
        /// <param name="e">Zusätzliche Ereignis-Argumente.</param>
        private void OnButtonOkClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Setting DialogResult before Close is what lets the caller tell OK apart from
                // Cancel, whose button carries DialogResult.Cancel from the designer.
                DialogResult = DialogResult.OK;
                // Close ends the dialog while DialogResult stays OK.
                Close();
            }
        }

        /// <summary>
        /// Behandelt Ereignisse der Änderung der Combo-Box-Auswahl.
        /// </summary>
        /// <param name="sender">Das auslösende Objekt.</param>
        /// <param name="e">Zusätzliche Ereignis-Argumente.</param>
        private void OnComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // OK starts disabled in the designer, so this handler is the only place that
                // enables it, once a non-empty role is selected.
                fbtn_OK.Enabled = !string.IsNullOrEmpty(fcmob_RelationshipRole.Text);
            }
        }

        /// <summary>
        /// Initialisiert die Angehörigen-Formulare.
        /// </summary>
        /// <param name="ego">Der Kontext-Angehörige.</param>
        /// <param name="relative">Der auszuwählende Angehörige.</param>
        private void InitializeForms(IPerson ego, IPerson relative)
        {
            using (LogManager.GetTracer(log))
            {
                // Name, age text and life data are copied unchanged from the person's properties.
                fltxt_Relative.Text = relative.Name;
                fltxt_Age.Text = relative.Altersangabe;
                fltxt_Lived.Text = relative.LebensDaten;
                // Runs after the name is set, because FillBirthName positions the birth-name label
                // against the name label.
                FillBirthName(relative, fltxt_BirthName, fltxt_Relative);
                // Without a primary address the residence label is blanked, so the designer
                // placeholder text never shows.
                fltxt_Label.Text = relative.PrimaryAddress != null ? locationService.GetLocation(relative.PrimaryAddress.LocationId).ToString() : string.Empty;
                // Photo boxes are read-only here; the false flag is passed to every picture state
                // this dialog creates.
                new PictureChangeState(fpicb_Relative, personService.PictureService, false).SetProvider(relative);

                // The same steps repeated for ego, writing into the lower group box.
                fltxt_Ego.Text = ego.Name;
                fltxt_EgoAge.Text = ego.Altersangabe;
                fltxt_EgoLived.Text = ego.LebensDaten;
                FillBirthName(ego, fltxt_EgoBirthName, fltxt_Ego);
                fltxt_EgoLabel.Text = ego.PrimaryAddress != null ? locationService.GetLocation(ego.PrimaryAddress.LocationId).ToString() : string.Empty;
                new PictureChangeState(fpicb_Ego, personService.PictureService, false).SetProvider(ego);
            }
        }

        /// <summary>
        /// Shows the birth name in parentheses next to the name only when it is set and differs
        /// from the surname. The label is moved 20 pixels right of the name label's right edge,
        /// e.g. Left 104 plus Width 45 gives 169. Otherwise the label keeps its position and is
        /// emptied.
        /// </summary>
        private void FillBirthName(IPerson person, Label label, Control alignControl)
        {
            // Both tests must pass. For example, birth name "Berg" with surname "Lind" shows
            // "(Berg)". A birth name equal to the surname, or an empty one, clears the label.
            if (person.Geburtsname != person.Nachname && !string.IsNullOrEmpty(person.Geburtsname))
            {
                label.Text = "(" + person.Geburtsname + ")";
                // Horizontal position only; the label keeps the Top it has from the designer.
                label.Left = alignControl.Left + alignControl.Width + 20;
            }
            else
            {
                // Cleared explicitly so the designer placeholder text does not remain visible.
                label.Text = "";
            }
        }

        /// <summary>
        /// Initialisiert die Angehörigen-Rollen.
        /// </summary>
        /// <param name="gender">Das Geschlecht des Angehörigen.</param>
        private void InitializeRolesList(Gender gender)
        {
            using (LogManager.GetTracer(log))
            {
                // Both collections are reset together so labels and dictionary keys stay in step.
                fcmob_RelationshipRole.Items.Clear();
                neuedict.Clear();

                // Sibling, partner, child and parent roles are offered only when the person model
                // allows that relation between the two. All other roles are always listed, and the
                // call order is the order shown in the combo box.
                if (relative.CanBeSiblingOf(ego)) // Bruder oder Schwester
                {
                    // The three sibling variants are added or skipped together, since one check
                    // gates them all.
                    AddNeueRolle(Geschwister.GeschwisterObjekt, gender);
                    AddNeueRolle(Geschwister.StiefGeschwisterObjekt, gender);
                    AddNeueRolle(Geschwister.HalbGeschwisterObjekt, gender);
                }
                // Cousin and Schwager are offered whatever the two persons' relation is.
                AddNeueRolle(CousinBase.Objekt, gender); // Cousin
                AddNeueRolle(SchwagerBase.Objekt, gender); // Schwager
                // Partner and ex-partner share one check, so either both appear or neither does.
                if (relative.CanBePartnerOf(ego)) // Partner / Expartner
                {
                    AddNeueRolle(PartnerBase.PartnerObjekt, gender);
                    AddNeueRolle(PartnerBase.ExPartnerObjekt, gender);
                }
                AddNeueRolle(NeffeBase.Objekt, gender); // Neffe
                AddNeueRolle(GrossNeffeBase.Objekt, gender); // Großneffe
                AddNeueRolle(OnkelBase.Objekt, gender); // Onkel, Tante
                AddNeueRolle(GrossOnkelBase.Objekt, gender); // Großonkel
                // The child and parent checks pass RelationRoleContext.Normal; the sibling and
                // partner checks take only ego.
                if (relative.CanBeChildOf(ego, RelationRoleContext.Normal)) // Kind
                {
                    AddNeueRolle(Kind.Objekt, gender);
                }
                AddNeueRolle(Enkelkind.Objekt, gender); // Enkel
                AddNeueRolle(Schwiegerkind.Objekt, gender); // Schwiegersohn/-tochter
                if (relative.CanBeParentOf(ego, RelationRoleContext.Normal)) // Eltern
                {
                    AddNeueRolle(Eltern.Objekt, gender);
                }
                AddNeueRolle(Grosseltern.Objekt, gender); // Großeltern
                // Schwiegereltern is added unconditionally and is the last entry in the list.
                AddNeueRolle(Schwiegereltern.Objekt, gender);

            }
        }

        /// <summary>
        /// Registers one role in both places. The label in the relative's gender becomes the combo
        /// item and the dictionary key, and the male nominative becomes the value. For a female
        /// relative, the female label is shown, and selecting it hands the male form to FromString.
        /// </summary>
        private void AddNeueRolle(RoleOfRelationship role, Gender gender)
        {
            // Two roles with the same gendered label share one key: the later one wins in the
            // dictionary while the combo box shows the label twice.
            neuedict[role.Nominativ(gender)] = (role.Nominativ(Gender.Male));
            // Items.Add appends, so the call order in InitializeRolesList is the display order.
            fcmob_RelationshipRole.Items.Add(role.Nominativ(gender));
        }

        /// <summary>
        /// Alle verwendeten Ressourcen werden bereinigt.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from finalization.
            // base.Dispose runs in both cases.
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: OK and Cancel are anchored bottom-right, and the three group boxes
        /// stretch with the width. The form's height is fixed at 393, and its width may range from
        /// 400 to 800. OK starts disabled, and the combo box's SelectedIndexChanged is wired to
        /// OnComboBoxSelectedIndexChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(DlgSelectRelationRole));
            this.fbtn_OK = new System.Windows.Forms.Button();
            this.fbtn_Cancel = new System.Windows.Forms.Button();
            this.fgrpbx_Relative = new System.Windows.Forms.GroupBox();
            this.fltxt_Label = new System.Windows.Forms.Label();
            this.fltxt_Relative = new System.Windows.Forms.Label();
            this.fltxt_BirthName = new System.Windows.Forms.Label();
            this.fltxt_Age = new System.Windows.Forms.Label();
            this.fltxt_Lived = new System.Windows.Forms.Label();
            this.fpicb_Relative = new System.Windows.Forms.PictureBox();
            this.fgrpbx_Relationship = new System.Windows.Forms.GroupBox();
            this.fltxt_RelationshipRole = new System.Windows.Forms.Label();
            this.fltxt_RelationshipLabel = new System.Windows.Forms.Label();
            this.fcmob_RelationshipRole = new System.Windows.Forms.ComboBox();
            this.fgrpbx_Ego = new System.Windows.Forms.GroupBox();
            this.fltxt_EgoLabel = new System.Windows.Forms.Label();
            this.fltxt_Ego = new System.Windows.Forms.Label();
            this.fltxt_EgoBirthName = new System.Windows.Forms.Label();
            this.fltxt_EgoAge = new System.Windows.Forms.Label();
            this.fltxt_EgoLived = new System.Windows.Forms.Label();
            this.fpicb_Ego = new System.Windows.Forms.PictureBox();
            this.fgrpbx_Relative.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpicb_Relative)).BeginInit();
            this.fgrpbx_Relationship.SuspendLayout();
            this.fgrpbx_Ego.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpicb_Ego)).BeginInit();
            this.SuspendLayout();
            // 
            // fbtn_OK
            // 
            this.fbtn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fbtn_OK.Enabled = false;
            this.fbtn_OK.Location = new System.Drawing.Point(218, 325);
            this.fbtn_OK.Name = "fbtn_OK";
            this.fbtn_OK.Size = new System.Drawing.Size(75, 23);
            this.fbtn_OK.TabIndex = 5;
            this.fbtn_OK.Text = "&Ok";
            this.fbtn_OK.UseVisualStyleBackColor = true;
            this.fbtn_OK.Click += new System.EventHandler(this.OnButtonOkClick);
            // 
            // fbtn_Cancel
            // 
            this.fbtn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fbtn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.fbtn_Cancel.Location = new System.Drawing.Point(295, 325);
            this.fbtn_Cancel.Name = "fbtn_Cancel";
            this.fbtn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.fbtn_Cancel.TabIndex = 6;
            this.fbtn_Cancel.Text = "Abbrechen";
            this.fbtn_Cancel.UseVisualStyleBackColor = true;
            this.fbtn_Cancel.Click += new System.EventHandler(this.OnButtonCancelClick);
            // 
            // fgrpbx_Relative
            // 
            this.fgrpbx_Relative.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fgrpbx_Relative.Controls.Add(this.fltxt_Label);
            this.fgrpbx_Relative.Controls.Add(this.fltxt_Relative);
            this.fgrpbx_Relative.Controls.Add(this.fltxt_BirthName);
            this.fgrpbx_Relative.Controls.Add(this.fltxt_Age);
            this.fgrpbx_Relative.Controls.Add(this.fltxt_Lived);
            this.fgrpbx_Relative.Controls.Add(this.fpicb_Relative);
            this.fgrpbx_Relative.Location = new System.Drawing.Point(12, 12);
            this.fgrpbx_Relative.Name = "fgrpbx_Relative";
            this.fgrpbx_Relative.Size = new System.Drawing.Size(358, 120);
            this.fgrpbx_Relative.TabIndex = 105;
            this.fgrpbx_Relative.TabStop = false;
            this.fgrpbx_Relative.Text = "Beziehung von";
            // 
            // fltxt_Label
            // 
            this.fltxt_Label.AutoEllipsis = true;
            this.fltxt_Label.AutoSize = true;
            this.fltxt_Label.Location = new System.Drawing.Point(104, 91);
            this.fltxt_Label.Name = "fltxt_Label";
            this.fltxt_Label.Size = new System.Drawing.Size(45, 13);
            this.fltxt_Label.TabIndex = 103;
            this.fltxt_Label.Text = "Wohnort";
            // 
            // fltxt_Relative
            // 
            this.fltxt_Relative.AutoEllipsis = true;
            this.fltxt_Relative.AutoSize = true;
            this.fltxt_Relative.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fltxt_Relative.Location = new System.Drawing.Point(104, 24);
            this.fltxt_Relative.Name = "fltxt_Relative";
            this.fltxt_Relative.Size = new System.Drawing.Size(45, 17);
            this.fltxt_Relative.TabIndex = 102;
            this.fltxt_Relative.Text = "Name";
            // 
            // fltxt_BirthName
            // 
            this.fltxt_BirthName.AutoEllipsis = true;
            this.fltxt_BirthName.AutoSize = true;
            this.fltxt_BirthName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fltxt_BirthName.Location = new System.Drawing.Point(153, 24);
            this.fltxt_BirthName.Name = "fltxt_BirthName";
            this.fltxt_BirthName.Size = new System.Drawing.Size(102, 17);
            this.fltxt_BirthName.TabIndex = 101;
            this.fltxt_BirthName.Text = "Lebensdaten";
            // 
            // fltxt_Age
            // 
            this.fltxt_Age.AutoEllipsis = true;
            this.fltxt_Age.AutoSize = true;
            this.fltxt_Age.Location = new System.Drawing.Point(104, 49);
            this.fltxt_Age.Name = "fltxt_Age";
            this.fltxt_Age.Size = new System.Drawing.Size(28, 13);
            this.fltxt_Age.TabIndex = 100;
            this.fltxt_Age.Text = "Alter";
            // 
            // fltxt_Lived
            // 
            this.fltxt_Lived.AutoEllipsis = true;
            this.fltxt_Lived.AutoSize = true;
            this.fltxt_Lived.Location = new System.Drawing.Point(104, 70);
            this.fltxt_Lived.Name = "fltxt_Lived";
            this.fltxt_Lived.Size = new System.Drawing.Size(69, 13);
            this.fltxt_Lived.TabIndex = 99;
            this.fltxt_Lived.Text = "Geburtsname";
            // 
            // fpicb_Relative
            // 
            this.fpicb_Relative.BackColor = System.Drawing.Color.DimGray;
            this.fpicb_Relative.Location = new System.Drawing.Point(16, 24);
            this.fpicb_Relative.Name = "fpicb_Relative";
            this.fpicb_Relative.Size = new System.Drawing.Size(80, 80);
            this.fpicb_Relative.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.fpicb_Relative.TabIndex = 98;
            this.fpicb_Relative.TabStop = false;
            // 
            // fgrpbx_Relationship
            // 
            this.fgrpbx_Relationship.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fgrpbx_Relationship.Controls.Add(this.fltxt_RelationshipRole);
            this.fgrpbx_Relationship.Controls.Add(this.fltxt_RelationshipLabel);
            this.fgrpbx_Relationship.Controls.Add(this.fcmob_RelationshipRole);
            this.fgrpbx_Relationship.Location = new System.Drawing.Point(12, 138);
            this.fgrpbx_Relationship.Name = "fgrpbx_Relationship";
            this.fgrpbx_Relationship.Size = new System.Drawing.Size(358, 55);
            this.fgrpbx_Relationship.TabIndex = 106;
            this.fgrpbx_Relationship.TabStop = false;
            this.fgrpbx_Relationship.Text = "Beziehung zu";
            // 
            // fltxt_RelationshipRole
            // 
            this.fltxt_RelationshipRole.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fltxt_RelationshipRole.AutoEllipsis = true;
            this.fltxt_RelationshipRole.AutoSize = true;
            this.fltxt_RelationshipRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fltxt_RelationshipRole.Location = new System.Drawing.Point(311, 21);
            this.fltxt_RelationshipRole.Name = "fltxt_RelationshipRole";
            this.fltxt_RelationshipRole.Size = new System.Drawing.Size(23, 17);
            this.fltxt_RelationshipRole.TabIndex = 107;
            this.fltxt_RelationshipRole.Text = "als";
            // 
            // fltxt_RelationshipLabel
            // 
            this.fltxt_RelationshipLabel.AutoEllipsis = true;
            this.fltxt_RelationshipLabel.AutoSize = true;
            this.fltxt_RelationshipLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fltxt_RelationshipLabel.Location = new System.Drawing.Point(13, 22);
            this.fltxt_RelationshipLabel.Name = "fltxt_RelationshipLabel";
            this.fltxt_RelationshipLabel.Size = new System.Drawing.Size(22, 17);
            this.fltxt_RelationshipLabel.TabIndex = 106;
            this.fltxt_RelationshipLabel.Text = "als";
            // 
            // fcmob_RelationshipRole
            // 
            this.fcmob_RelationshipRole.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fcmob_RelationshipRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fcmob_RelationshipRole.FormattingEnabled = true;
            this.fcmob_RelationshipRole.Location = new System.Drawing.Point(54, 21);
            this.fcmob_RelationshipRole.Name = "fcmob_RelationshipRole";
            this.fcmob_RelationshipRole.Size = new System.Drawing.Size(251, 21);
            this.fcmob_RelationshipRole.TabIndex = 105;
            this.fcmob_RelationshipRole.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectedIndexChanged);
            // 
            // fgrpbx_Ego
            // 
            this.fgrpbx_Ego.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fgrpbx_Ego.Controls.Add(this.fltxt_EgoLabel);
            this.fgrpbx_Ego.Controls.Add(this.fltxt_Ego);
            this.fgrpbx_Ego.Controls.Add(this.fltxt_EgoBirthName);
            this.fgrpbx_Ego.Controls.Add(this.fltxt_EgoAge);
            this.fgrpbx_Ego.Controls.Add(this.fltxt_EgoLived);
            this.fgrpbx_Ego.Controls.Add(this.fpicb_Ego);
            this.fgrpbx_Ego.Location = new System.Drawing.Point(12, 199);
            this.fgrpbx_Ego.Name = "fgrpbx_Ego";
            this.fgrpbx_Ego.Size = new System.Drawing.Size(358, 120);
            this.fgrpbx_Ego.TabIndex = 106;
            this.fgrpbx_Ego.TabStop = false;
            this.fgrpbx_Ego.Text = "Beziehung bei";
            // 
            // fltxt_EgoLabel
            // 
            this.fltxt_EgoLabel.AutoEllipsis = true;
            this.fltxt_EgoLabel.AutoSize = true;
            this.fltxt_EgoLabel.Location = new System.Drawing.Point(104, 92);
            this.fltxt_EgoLabel.Name = "fltxt_EgoLabel";
            this.fltxt_EgoLabel.Size = new System.Drawing.Size(45, 13);
            this.fltxt_EgoLabel.TabIndex = 108;
            this.fltxt_EgoLabel.Text = "Wohnort";
            // 
            // fltxt_Ego
            // 
            this.fltxt_Ego.AutoEllipsis = true;
            this.fltxt_Ego.AutoSize = true;
            this.fltxt_Ego.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fltxt_Ego.Location = new System.Drawing.Point(104, 25);
            this.fltxt_Ego.Name = "fltxt_Ego";
            this.fltxt_Ego.Size = new System.Drawing.Size(45, 17);
            this.fltxt_Ego.TabIndex = 107;
            this.fltxt_Ego.Text = "Name";
            // 
            // fltxt_EgoBirthName
            // 
            this.fltxt_EgoBirthName.AutoEllipsis = true;
            this.fltxt_EgoBirthName.AutoSize = true;
            this.fltxt_EgoBirthName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fltxt_EgoBirthName.Location = new System.Drawing.Point(153, 25);
            this.fltxt_EgoBirthName.Name = "fltxt_EgoBirthName";
            this.fltxt_EgoBirthName.Size = new System.Drawing.Size(102, 17);
            this.fltxt_EgoBirthName.TabIndex = 106;
            this.fltxt_EgoBirthName.Text = "Lebensdaten";
            // 
            // fltxt_EgoAge
            // 
            this.fltxt_EgoAge.AutoEllipsis = true;
            this.fltxt_EgoAge.AutoSize = true;
            this.fltxt_EgoAge.Location = new System.Drawing.Point(104, 50);
            this.fltxt_EgoAge.Name = "fltxt_EgoAge";
            this.fltxt_EgoAge.Size = new System.Drawing.Size(28, 13);
            this.fltxt_EgoAge.TabIndex = 105;
            this.fltxt_EgoAge.Text = "Alter";
            // 
            // fltxt_EgoLived
            // 
            this.fltxt_EgoLived.AutoEllipsis = true;
            this.fltxt_EgoLived.AutoSize = true;
            this.fltxt_EgoLived.Location = new System.Drawing.Point(104, 71);
            this.fltxt_EgoLived.Name = "fltxt_EgoLived";
            this.fltxt_EgoLived.Size = new System.Drawing.Size(69, 13);
            this.fltxt_EgoLived.TabIndex = 104;
            this.fltxt_EgoLived.Text = "Geburtsname";
            // 
            // fpicb_Ego
            // 
            this.fpicb_Ego.BackColor = System.Drawing.Color.DimGray;
            this.fpicb_Ego.Location = new System.Drawing.Point(16, 25);
            this.fpicb_Ego.Name = "fpicb_Ego";
            this.fpicb_Ego.Size = new System.Drawing.Size(80, 80);
            this.fpicb_Ego.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.fpicb_Ego.TabIndex = 103;
            this.fpicb_Ego.TabStop = false;
            // 
            // DlgSelectRelationRole
            // 
            this.AcceptButton = this.fbtn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.fbtn_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 355);
            this.Controls.Add(this.fgrpbx_Ego);
            this.Controls.Add(this.fgrpbx_Relationship);
            this.Controls.Add(this.fgrpbx_Relative);
            this.Controls.Add(this.fbtn_Cancel);
            this.Controls.Add(this.fbtn_OK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800, 393);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 393);
            this.Name = "DlgSelectRelationRole";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Verwandtschaftsrolle auswählen";
            this.fgrpbx_Relative.ResumeLayout(false);
            this.fgrpbx_Relative.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpicb_Relative)).EndInit();
            this.fgrpbx_Relationship.ResumeLayout(false);
            this.fgrpbx_Relationship.PerformLayout();
            this.fgrpbx_Ego.ResumeLayout(false);
            this.fgrpbx_Ego.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpicb_Ego)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
