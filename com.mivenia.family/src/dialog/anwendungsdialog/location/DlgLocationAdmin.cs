/*
 * Shows a borderless location-administration menu. Each of its three rows holds an icon, a link
 * and a describing label, and a click on a link calls Dialogwechsel with that row's EventTyp to
 * switch dialogs. The constructor builds the controls first, then swaps the designer's placeholder
 * texts for localized labels.
 */
using com.mivenia.family.anwendungsdialog.eventreactions;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog.bausteine;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    public class DlgLocationAdmin : SimpleDialog
    {
        private static readonly ILog s_logger = LogManager.GetLogger(typeof(DlgLocationAdmin));
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox pictureBox1;
        private LinkLabel lnkAnkerOrtliste;
        private LinkLabel LnkListUnassignedLocations;
        private PictureBox pb_Liste;
        private Label tooltip;
        private Label tooltip2;
        private PictureBox pictureBox2;
        private LinkLabel lnkHomeAssistent;
        private Label lblAssistent;

        public DlgLocationAdmin()
        { 
            using (LogManager.GetTracer(s_logger))
            {
                InitializeComponent();
                // Must follow InitializeComponent, because the language reaction writes to
                // controls created there.
                LanguageChangedEventReaction();
            }
        }

        private void LinkLabelOrtliste_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(s_logger))
            {
                Dialogwechsel(EventTyp.DlgLocationList);
            }
        }

        private void LinkListUnassignedLocations_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(s_logger))
            {
                Dialogwechsel(EventTyp.DlgLocationListUnassocuated);
            }
        }

        /// <summary>
        /// Sealed because the constructor calls it. Each resource label overwrites the placeholder
        /// German text set in InitializeComponent.
        /// </summary>
        protected sealed override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(s_logger))
            {
                lnkHomeAssistent.Text = ResourceManager.GetLabel(Ressources.HomeLocationassistant);
                lblAssistent.Text = ResourceManager.GetLabel(Ressources.Locationassistant);
                lnkAnkerOrtliste.Text = ResourceManager.GetLabel(Ressources.LocationList);
                tooltip.Text = ResourceManager.GetLabel(Ressources.Buildlocationliste);
                LnkListUnassignedLocations.Text = ResourceManager.GetLabel(Ressources.LinklistAllLocations);
                tooltip2.Text = ResourceManager.GetLabel(Ressources.BuildListUnassignedLocations);

                // Runs after this dialog's own texts are set, so the base class's handling of the
                // language change comes last.
                base.LanguageChangedEventReaction();
            }
        }

        private void lnkHomeAssistent_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(s_logger))
            {
                Dialogwechsel(EventTyp.DlgHomelAssistant);
            }
        }

        /// <summary>
        /// Disposes the components container only when called with disposing true and a container
        /// exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a three-column grid with 40-pixel rows: column 0 is a 30-pixel icon column,
        /// then the link, then its label. Row 0 holds the home assistant, row 1 the location list
        /// and row 2 the unassigned-locations list.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblAssistent = new Label();
            this.lnkHomeAssistent = new LinkLabel();
            this.pictureBox2 = new PictureBox();
            this.LnkListUnassignedLocations = new LinkLabel();
            this.pictureBox1 = new PictureBox();
            this.lnkAnkerOrtliste = new LinkLabel();
            this.pb_Liste = new PictureBox();
            this.tooltip = new Label();
            this.tooltip2 = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Liste)).BeginInit();
            this.SuspendLayout();

            this.tableLayoutPanel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblAssistent, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lnkHomeAssistent, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.LnkListUnassignedLocations, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lnkAnkerOrtliste, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pb_Liste, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tooltip, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tooltip2, 2, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(505, 190);
            this.tableLayoutPanel1.TabIndex = 0;

            this.lblAssistent.AutoSize = true;
            this.lblAssistent.Dock = DockStyle.Fill;
            this.lblAssistent.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAssistent.Location = new System.Drawing.Point(90, 0);
            this.lblAssistent.Name = "lblAssistent";
            this.lblAssistent.Size = new System.Drawing.Size(412, 40);
            this.lblAssistent.TabIndex = 24;
            this.lblAssistent.Text = "Assistent";
            this.lblAssistent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    
            this.lnkHomeAssistent.AutoSize = true;
            this.lnkHomeAssistent.Dock = DockStyle.Fill;
            this.lnkHomeAssistent.Location = new System.Drawing.Point(33, 0);
            this.lnkHomeAssistent.Name = "lnkHomeAssistent";
            this.lnkHomeAssistent.Size = new System.Drawing.Size(51, 40);
            this.lnkHomeAssistent.TabIndex = 23;
            this.lnkHomeAssistent.TabStop = true;
            this.lnkHomeAssistent.Text = "Home-Ort";
            this.lnkHomeAssistent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkHomeAssistent.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkHomeAssistent_LinkClicked);

            this.pictureBox2.Dock = DockStyle.Fill;
            this.pictureBox2.Image = Properties.Resources.Home_16;
            this.pictureBox2.Location = new System.Drawing.Point(3, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(24, 34);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 22;
            this.pictureBox2.TabStop = false;

            this.LnkListUnassignedLocations.AutoSize = true;
            this.LnkListUnassignedLocations.Dock = DockStyle.Fill;
            this.LnkListUnassignedLocations.Location = new System.Drawing.Point(33, 80);
            this.LnkListUnassignedLocations.Name = "LnkListUnassignedLocations";
            this.LnkListUnassignedLocations.Size = new System.Drawing.Size(51, 40);
            this.LnkListUnassignedLocations.TabIndex = 3;
            this.LnkListUnassignedLocations.TabStop = true;
            this.LnkListUnassignedLocations.Text = "Archiv";
            this.LnkListUnassignedLocations.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LnkListUnassignedLocations.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkListUnassignedLocations_LinkClicked);

            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Image = Properties.Resources.Ort_Dialog_16;
            this.pictureBox1.Location = new System.Drawing.Point(3, 43);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 34);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;

            this.lnkAnkerOrtliste.AutoSize = true;
            this.lnkAnkerOrtliste.Dock = DockStyle.Fill;
            this.lnkAnkerOrtliste.Location = new System.Drawing.Point(33, 40);
            this.lnkAnkerOrtliste.Name = "lnkAnkerOrtliste";
            this.lnkAnkerOrtliste.Size = new System.Drawing.Size(51, 40);
            this.lnkAnkerOrtliste.TabIndex = 1;
            this.lnkAnkerOrtliste.TabStop = true;
            this.lnkAnkerOrtliste.Text = "Orte";
            this.lnkAnkerOrtliste.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkAnkerOrtliste.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabelOrtliste_LinkClicked);

            this.pb_Liste.Dock = DockStyle.Fill;
            this.pb_Liste.Image = Properties.Resources.OrtTabelle_16;
            this.pb_Liste.Location = new System.Drawing.Point(3, 83);
            this.pb_Liste.Name = "pb_Liste";
            this.pb_Liste.Size = new System.Drawing.Size(24, 34);
            this.pb_Liste.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pb_Liste.TabIndex = 2;
            this.pb_Liste.TabStop = false;
            
            this.tooltip.AutoSize = true;
            this.tooltip.Dock = DockStyle.Fill;
            this.tooltip.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tooltip.Location = new System.Drawing.Point(90, 40);
            this.tooltip.Name = "tooltip";
            this.tooltip.Size = new System.Drawing.Size(412, 40);
            this.tooltip.TabIndex = 12;
            this.tooltip.Text = "der Assistent hilft beim zuweisen des Home-Ortes";
            this.tooltip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          
            this.tooltip2.AutoSize = true;
            this.tooltip2.Dock = DockStyle.Fill;
            this.tooltip2.Location = new System.Drawing.Point(90, 80);
            this.tooltip2.Name = "tooltip2";
            this.tooltip2.Size = new System.Drawing.Size(412, 40);
            this.tooltip2.TabIndex = 13;
            this.tooltip2.Text = "listet alle nirgends verwendeten Orte";
            this.tooltip2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.dallaNorBackground;
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(530, 363);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLocationAdmin";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Liste)).EndInit();
           
            this.ResumeLayout(false);
        }
    }
}
