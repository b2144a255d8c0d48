/*
 * Shows a page of three links, each beside an icon and a description, laid out in a three-column
 * table over a zoomed background image. The constructor builds the controls and then loads the
 * link and description texts from ResourceManager, replacing the placeholder texts set in
 * InitializeComponent; LanguageChangedEventReaction sets them again whenever it is called later.
 * Each link's click handler passes a dialog name to Dialogwechsel: the home constant for the first
 * row and literal names for the other two.
 */
using com.mivenia.family.application;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog.bausteine;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.tools {
    public class DlgToolsVerwaltung : SimpleDialog {
        private static readonly ILog log = LogManager.GetLogger (typeof (administration.DlgAdminVerwaltung));
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Label4, Label1 and Label5 hold the descriptions of the home, VirtualFamilyAdmin and
        /// version rows; pictureBox3 is the version row's icon.
        /// </summary>
        private Label Label5;
        private LinkLabel linkLabelVirtualFamilyAdmin;
        private Label Label1;
        private LinkLabel linkLabelVersionAdmin;
        private PictureBox pictureBox3;
        private PictureBox pictureBoxVirtualFamilyAdmin;
        private PictureBox pictureBoxHome;
        private LinkLabel linkLabelHome;
        private Label Label4;

        /// <summary>
        /// InitializeComponent must run first, because LanguageChangedEventReaction writes to the
        /// labels it creates, which are still null before.
        /// </summary>
        public DlgToolsVerwaltung () {
            using (var tracer = LogManager.GetTracer (log)) {

                InitializeComponent ();
                LanguageChangedEventReaction ();
            }
        }

        /// <summary>
        /// Adds no commands of its own beyond what base.AddCommands does.
        /// </summary>
        protected override void AddCommands () {
            using (var tracer = LogManager.GetTracer (log)) {

                base.AddCommands ();
            }
        }

        /// <summary>
        /// Wired to linkLabelHome.LinkClicked in InitializeComponent.
        /// </summary>
        private void linkLabelHome_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e) {
            using (var tracer = LogManager.GetTracer (log)) {

                // The link is the start page's, so it switches to the name the start page is registered under.
                Dialogwechsel (DallaNorApplication.DialogConstants.HomePage);
            }
        }

        
        /// <summary>
        /// Sealed, so the call from the constructor always runs this body and not an override in a
        /// derived class. Sets each link and its description from a pair of resource keys named
        /// after the row with Label and Description appended.
        /// </summary>
        protected override sealed void LanguageChangedEventReaction () {
            using (var tracer = LogManager.GetTracer (log)) {

                linkLabelHome.Text = ResourceManager.GetLabel ("HomeLabel");
                Label4.Text = ResourceManager.GetLabel ("HomeDescription");
                linkLabelVirtualFamilyAdmin.Text = ResourceManager.GetLabel ("VirtualFamilyAdminLabel");
                Label1.Text = ResourceManager.GetLabel ("VirtualFamilyAdminDescription");
                // The version row's keys carry the mivenia prefix, unlike the keys of the other
                // two rows.
                linkLabelVersionAdmin.Text = ResourceManager.GetLabel ("miveniaVersionAdminLabel");
                Label5.Text = ResourceManager.GetLabel ("miveniaVersionAdminDescription");

                // Calls the base last, after this dialog's own texts are set.
                base.LanguageChangedEventReaction ();
            }
        }

        

        private void linkLabelVirtualFamilyAdmin_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e) {
            using (var tracer = LogManager.GetTracer (log)) {

                // Uses a literal name rather than a DialogConstants value, so it has to match the
                // name Dialogwechsel expects for that dialog.
                Dialogwechsel ("VirtualFamilyAdmin");
            }
        }

        private void linkLabelVersionAdmin_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e) {
            using (var tracer = LogManager.GetTracer (log)) {

                // Literal name as above; changing the target dialog's name requires changing this
                // string too.
                Dialogwechsel ("Version");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Windows Form-Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent () {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.Label4 = new System.Windows.Forms.Label();
            this.linkLabelHome = new System.Windows.Forms.LinkLabel();
            this.pictureBoxHome = new System.Windows.Forms.PictureBox();
            this.pictureBoxVirtualFamilyAdmin = new System.Windows.Forms.PictureBox();
            this.linkLabelVirtualFamilyAdmin = new System.Windows.Forms.LinkLabel();
            this.Label1 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.linkLabelVersionAdmin = new System.Windows.Forms.LinkLabel();
            this.Label5 = new System.Windows.Forms.Label();
            // Layout of the table and the form, and initialization of the three picture boxes,
            // stay paused until every property is set; they resume at the end in reverse order.
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxVirtualFamilyAdmin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // Anchored to all four sides above, the table keeps its margins and grows with the
            // dialog; its transparent background lets the form's background image show through.
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            // Column 0 is fixed at 30 pixels for the icons; columns 1 and 2 use default styles,
            // which size to their content.
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            // Controls.Add takes column then row: row 0 is home, row 1 VirtualFamilyAdmin and row
            // 2 version, each with icon, link and description in columns 0, 1 and 2.
            this.tableLayoutPanel1.Controls.Add(this.Label4, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.linkLabelHome, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pictureBoxHome, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pictureBoxVirtualFamilyAdmin, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.linkLabelVirtualFamilyAdmin, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.Label1, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.linkLabelVersionAdmin, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.Label5, 2, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // Five rows of fixed height, 40+40+40+20+20 = 160 pixels, of which only the first
            // three hold controls; the last two stay empty.
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            // Placed at (12, 12) in the 530×326 client area, the 505×302 table ends at x 517 and y
            // 314, leaving 13 pixels on the right and 12 at the bottom.
            this.tableLayoutPanel1.Size = new System.Drawing.Size(505, 302);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            // Docked to fill its cell with middle-left alignment, so the description is centred
            // vertically in the 40-pixel row.
            this.Label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // x 90 follows from the cells: column 0 is 30 wide, and column 1 is 3 + 51 + 3 = 57
            // wide from the link and its margins, so column 2 starts at 87 and the label sits 3
            // further in.
            this.Label4.Location = new System.Drawing.Point(90, 0);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(412, 40);
            this.Label4.TabIndex = 24;
            // Design-time text only; LanguageChangedEventReaction replaces it from the
            // HomeDescription resource.
            this.Label4.Text = "Rückkehr zur Administrationsübersicht";
            this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkLabelHome
            // 
            this.linkLabelHome.AutoSize = true;
            this.linkLabelHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabelHome.Location = new System.Drawing.Point(33, 0);
            this.linkLabelHome.Name = "linkLabelHome";
            this.linkLabelHome.Size = new System.Drawing.Size(51, 40);
            this.linkLabelHome.TabIndex = 23;
            this.linkLabelHome.TabStop = true;
            // Placeholder; the same "Home" stands on the other links and labels below until the
            // resource texts are loaded.
            this.linkLabelHome.Text = "Home";
            this.linkLabelHome.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelHome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHome_LinkClicked);
            // 
            // pictureBoxHome
            // 
            this.pictureBoxHome.Dock = System.Windows.Forms.DockStyle.Fill;
            // Icons come from the project's resources; CenterImage shows each one unscaled in the
            // middle of its 24×34 box, which is the 30×40 cell less a 3-pixel margin on each side.
            this.pictureBoxHome.Image = global::com.mivenia.family.Properties.Resources.Home_16;
            this.pictureBoxHome.Location = new System.Drawing.Point(3, 3);
            this.pictureBoxHome.Name = "pictureBoxHome";
            this.pictureBoxHome.Size = new System.Drawing.Size(24, 34);
            this.pictureBoxHome.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxHome.TabIndex = 22;
            // Icons take no keyboard focus; only the three links are tab stops.
            this.pictureBoxHome.TabStop = false;
            // 
            // pictureBoxVirtualFamilyAdmin
            // 
            this.pictureBoxVirtualFamilyAdmin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxVirtualFamilyAdmin.Image = global::com.mivenia.family.Properties.Resources.Connected_16;
            // Row 1 starts at y 40, so the cell's 3-pixel margin puts the icon at 43; in row 2 the
            // icon and link likewise sit at 83 and 80.
            this.pictureBoxVirtualFamilyAdmin.Location = new System.Drawing.Point(3, 43);
            this.pictureBoxVirtualFamilyAdmin.Name = "pictureBoxVirtualFamilyAdmin";
            this.pictureBoxVirtualFamilyAdmin.Size = new System.Drawing.Size(24, 34);
            this.pictureBoxVirtualFamilyAdmin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxVirtualFamilyAdmin.TabIndex = 0;
            this.pictureBoxVirtualFamilyAdmin.TabStop = false;
            // 
            // linkLabelVirtualFamilyAdmin
            // 
            this.linkLabelVirtualFamilyAdmin.AutoSize = true;
            this.linkLabelVirtualFamilyAdmin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabelVirtualFamilyAdmin.Location = new System.Drawing.Point(33, 40);
            this.linkLabelVirtualFamilyAdmin.Name = "linkLabelVirtualFamilyAdmin";
            this.linkLabelVirtualFamilyAdmin.Size = new System.Drawing.Size(51, 40);
            // Tab order among the links follows TabIndex: VirtualFamilyAdmin (1), then version
            // (15), then home (23).
            this.linkLabelVirtualFamilyAdmin.TabIndex = 1;
            this.linkLabelVirtualFamilyAdmin.TabStop = true;
            this.linkLabelVirtualFamilyAdmin.Text = "Home";
            this.linkLabelVirtualFamilyAdmin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelVirtualFamilyAdmin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelVirtualFamilyAdmin_LinkClicked);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Label1.Location = new System.Drawing.Point(90, 40);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(412, 40);
            this.Label1.TabIndex = 12;
            this.Label1.Text = "Home";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox3.Image = global::com.mivenia.family.Properties.Resources.Thesaurus_16;
            this.pictureBox3.Location = new System.Drawing.Point(3, 83);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(24, 34);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox3.TabIndex = 14;
            this.pictureBox3.TabStop = false;
            // 
            // linkLabelVersionAdmin
            // 
            this.linkLabelVersionAdmin.AutoSize = true;
            this.linkLabelVersionAdmin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabelVersionAdmin.Location = new System.Drawing.Point(33, 80);
            this.linkLabelVersionAdmin.Name = "linkLabelVersionAdmin";
            this.linkLabelVersionAdmin.Size = new System.Drawing.Size(51, 40);
            this.linkLabelVersionAdmin.TabIndex = 15;
            this.linkLabelVersionAdmin.TabStop = true;
            this.linkLabelVersionAdmin.Text = "Home";
            this.linkLabelVersionAdmin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelVersionAdmin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelVersionAdmin_LinkClicked);
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label5.Location = new System.Drawing.Point(90, 80);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(412, 40);
            this.Label5.TabIndex = 16;
            this.Label5.Text = "Home";
            this.Label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DlgToolsVerwaltung
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The background image is scaled to fit while keeping its proportions; double
            // buffering draws the form off-screen to avoid flicker when it repaints.
            this.BackgroundImage = global::com.mivenia.family.Properties.Resources.dallaNorBackground;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(530, 326);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgToolsVerwaltung";
            // The table is laid out once with PerformLayout after its suspension ends; the form's
            // own ResumeLayout(false) does not force an immediate layout.
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxVirtualFamilyAdmin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
