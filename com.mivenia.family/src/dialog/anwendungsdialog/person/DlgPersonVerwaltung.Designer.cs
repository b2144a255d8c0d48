using com.mivenia.framework.common.logging;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    public partial class DlgPersonVerwaltung
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox picHome;
        private System.Windows.Forms.PictureBox picPersonDialog;
        private System.Windows.Forms.LinkLabel linkHome;
        private System.Windows.Forms.LinkLabel linkPersonDialog;
        private System.Windows.Forms.LinkLabel linkPersonTabelle;
        private System.Windows.Forms.PictureBox picPersonTabelle;
        private System.Windows.Forms.Label lblPersonDialog;
        private System.Windows.Forms.Label lblPersonTabelle;
        private System.Windows.Forms.Label lblCheckSpell;
        private System.Windows.Forms.PictureBox picCheckSpell;
        private System.Windows.Forms.Label lblHome;
        private System.Windows.Forms.LinkLabel linkCheckSpell;
        private System.Windows.Forms.PictureBox picValidierung;
        private System.Windows.Forms.LinkLabel linkValidierung;
        private System.Windows.Forms.Label lblValidierung;
        private System.Windows.Forms.PictureBox picStammbaum;
        private System.Windows.Forms.LinkLabel linkStammbaum;
        private System.Windows.Forms.Label lblStammbaum;

        protected sealed override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(log))
            {
                linkHome.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.Home.Link");

                this.lblHome.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.Home.Text");
                this.linkPersonDialog.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.PersonDialog.Link");
                this.lblPersonDialog.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.PersonDialog.Text");
                this.linkPersonTabelle.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.PersonTabelle.Link");
                this.lblPersonTabelle.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.PersonTabelle.Text");
                this.linkCheckSpell.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.CheckSpell.Link");
                this.lblCheckSpell.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.CheckSpell.Text");
                this.linkValidierung.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.Validierung.Link");
                this.lblValidierung.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.Validierung.Text");
                this.linkStammbaum.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.Stammbaum.Link");
                this.lblStammbaum.Text = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("PersonVerwaltung.Stammbaum.Text");

                base.LanguageChangedEventReaction();
            }
        }

        #region Windows-Formular-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.picHome = new System.Windows.Forms.PictureBox();
            this.linkHome = new System.Windows.Forms.LinkLabel();
            this.picPersonDialog = new System.Windows.Forms.PictureBox();
            this.linkPersonDialog = new System.Windows.Forms.LinkLabel();
            this.lblPersonDialog = new System.Windows.Forms.Label();
            this.lblHome = new System.Windows.Forms.Label();
            this.picCheckSpell = new System.Windows.Forms.PictureBox();
            this.linkCheckSpell = new System.Windows.Forms.LinkLabel();
            this.lblCheckSpell = new System.Windows.Forms.Label();
            this.picPersonTabelle = new System.Windows.Forms.PictureBox();
            this.linkPersonTabelle = new System.Windows.Forms.LinkLabel();
            this.lblPersonTabelle = new System.Windows.Forms.Label();
            this.picValidierung = new System.Windows.Forms.PictureBox();
            this.linkValidierung = new System.Windows.Forms.LinkLabel();
            this.lblValidierung = new System.Windows.Forms.Label();
            this.picStammbaum = new System.Windows.Forms.PictureBox();
            this.linkStammbaum = new System.Windows.Forms.LinkLabel();
            this.lblStammbaum = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPersonDialog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCheckSpell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPersonTabelle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picValidierung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStammbaum)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.picHome, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.linkHome, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.picPersonDialog, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.linkPersonDialog, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblPersonDialog, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblHome, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.picCheckSpell, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.linkCheckSpell, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblCheckSpell, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.picPersonTabelle, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.linkPersonTabelle, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblPersonTabelle, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.picValidierung, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.linkValidierung, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblValidierung, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.picStammbaum, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.linkStammbaum, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblStammbaum, 2, 5);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(505, 293);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // picHome
            // 
            this.picHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picHome.Image = global::com.mivenia.family.Properties.Resources.Home_16;
            this.picHome.Location = new System.Drawing.Point(3, 3);
            this.picHome.Name = "picHome";
            this.picHome.Size = new System.Drawing.Size(24, 34);
            this.picHome.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picHome.TabIndex = 0;
            this.picHome.TabStop = false;
            // 
            // linkHome
            // 
            this.linkHome.AutoSize = true;
            this.linkHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkHome.Location = new System.Drawing.Point(33, 0);
            this.linkHome.Name = "linkHome";
            this.linkHome.Size = new System.Drawing.Size(70, 40);
            this.linkHome.TabIndex = 1;
            this.linkHome.TabStop = true;
            this.linkHome.Text = "linkLabel2";
            this.linkHome.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkHome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHome_LinkClicked);
            // 
            // picPersonDialog
            // 
            this.picPersonDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPersonDialog.Image = global::com.mivenia.family.Properties.Resources.PersonDialog_16;
            this.picPersonDialog.Location = new System.Drawing.Point(3, 43);
            this.picPersonDialog.Name = "picPersonDialog";
            this.picPersonDialog.Size = new System.Drawing.Size(24, 34);
            this.picPersonDialog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picPersonDialog.TabIndex = 0;
            this.picPersonDialog.TabStop = false;
            // 
            // linkPersonDialog
            // 
            this.linkPersonDialog.AutoSize = true;
            this.linkPersonDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkPersonDialog.Location = new System.Drawing.Point(33, 40);
            this.linkPersonDialog.Name = "linkPersonDialog";
            this.linkPersonDialog.Size = new System.Drawing.Size(70, 40);
            this.linkPersonDialog.TabIndex = 1;
            this.linkPersonDialog.TabStop = true;
            this.linkPersonDialog.Text = "linkLabel1";
            this.linkPersonDialog.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkPersonDialog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPersonDialog_LinkClicked);
            // 
            // lblPersonDialog
            // 
            this.lblPersonDialog.AutoSize = true;
            this.lblPersonDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPersonDialog.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPersonDialog.Location = new System.Drawing.Point(109, 40);
            this.lblPersonDialog.Name = "lblPersonDialog";
            this.lblPersonDialog.Size = new System.Drawing.Size(393, 40);
            this.lblPersonDialog.TabIndex = 12;
            this.lblPersonDialog.Text = "label3";
            this.lblPersonDialog.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHome
            // 
            this.lblHome.AutoSize = true;
            this.lblHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHome.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHome.Location = new System.Drawing.Point(109, 0);
            this.lblHome.Name = "lblHome";
            this.lblHome.Size = new System.Drawing.Size(393, 40);
            this.lblHome.TabIndex = 12;
            this.lblHome.Text = "label7";
            this.lblHome.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picCheckSpell
            // 
            this.picCheckSpell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picCheckSpell.Image = global::com.mivenia.family.Properties.Resources.CheckSpell_16;
            this.picCheckSpell.Location = new System.Drawing.Point(3, 123);
            this.picCheckSpell.Name = "picCheckSpell";
            this.picCheckSpell.Size = new System.Drawing.Size(24, 34);
            this.picCheckSpell.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picCheckSpell.TabIndex = 14;
            this.picCheckSpell.TabStop = false;
            // 
            // linkCheckSpell
            // 
            this.linkCheckSpell.AutoSize = true;
            this.linkCheckSpell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkCheckSpell.Location = new System.Drawing.Point(33, 120);
            this.linkCheckSpell.Name = "linkCheckSpell";
            this.linkCheckSpell.Size = new System.Drawing.Size(70, 40);
            this.linkCheckSpell.TabIndex = 15;
            this.linkCheckSpell.TabStop = true;
            this.linkCheckSpell.Text = "linkLabel5";
            this.linkCheckSpell.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkCheckSpell.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCheckSpell_LinkClicked);
            // 
            // lblCheckSpell
            // 
            this.lblCheckSpell.AutoSize = true;
            this.lblCheckSpell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCheckSpell.Location = new System.Drawing.Point(109, 120);
            this.lblCheckSpell.Name = "lblCheckSpell";
            this.lblCheckSpell.Size = new System.Drawing.Size(393, 40);
            this.lblCheckSpell.TabIndex = 16;
            this.lblCheckSpell.Text = "label9";
            this.lblCheckSpell.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picPersonTabelle
            // 
            this.picPersonTabelle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPersonTabelle.Image = global::com.mivenia.family.Properties.Resources.PersonTabelle_16;
            this.picPersonTabelle.Location = new System.Drawing.Point(3, 83);
            this.picPersonTabelle.Name = "picPersonTabelle";
            this.picPersonTabelle.Size = new System.Drawing.Size(24, 34);
            this.picPersonTabelle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picPersonTabelle.TabIndex = 2;
            this.picPersonTabelle.TabStop = false;
            // 
            // linkPersonTabelle
            // 
            this.linkPersonTabelle.AutoSize = true;
            this.linkPersonTabelle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkPersonTabelle.Location = new System.Drawing.Point(33, 80);
            this.linkPersonTabelle.Name = "linkPersonTabelle";
            this.linkPersonTabelle.Size = new System.Drawing.Size(70, 40);
            this.linkPersonTabelle.TabIndex = 3;
            this.linkPersonTabelle.TabStop = true;
            this.linkPersonTabelle.Text = "linkLabel3";
            this.linkPersonTabelle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkPersonTabelle.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPersonTabelle_LinkClicked);
            // 
            // lblPersonTabelle
            // 
            this.lblPersonTabelle.AutoSize = true;
            this.lblPersonTabelle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPersonTabelle.Location = new System.Drawing.Point(109, 80);
            this.lblPersonTabelle.Name = "lblPersonTabelle";
            this.lblPersonTabelle.Size = new System.Drawing.Size(393, 40);
            this.lblPersonTabelle.TabIndex = 13;
            this.lblPersonTabelle.Text = "label5";
            this.lblPersonTabelle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picValidierung
            // 
            this.picValidierung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picValidierung.Image = global::com.mivenia.family.Properties.Resources.Validierungsergebnisse_16;
            this.picValidierung.Location = new System.Drawing.Point(3, 163);
            this.picValidierung.Name = "picValidierung";
            this.picValidierung.Size = new System.Drawing.Size(24, 34);
            this.picValidierung.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picValidierung.TabIndex = 17;
            this.picValidierung.TabStop = false;
            // 
            // linkValidierung
            // 
            this.linkValidierung.AutoSize = true;
            this.linkValidierung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkValidierung.Location = new System.Drawing.Point(33, 160);
            this.linkValidierung.Name = "linkValidierung";
            this.linkValidierung.Size = new System.Drawing.Size(70, 40);
            this.linkValidierung.TabIndex = 18;
            this.linkValidierung.TabStop = true;
            this.linkValidierung.Text = "linkLabel7";
            this.linkValidierung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkValidierung.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkValidierung_LinkClicked);
            // 
            // lblValidierung
            // 
            this.lblValidierung.AutoSize = true;
            this.lblValidierung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblValidierung.Location = new System.Drawing.Point(109, 160);
            this.lblValidierung.Name = "lblValidierung";
            this.lblValidierung.Size = new System.Drawing.Size(393, 40);
            this.lblValidierung.TabIndex = 19;
            this.lblValidierung.Text = "label11";
            this.lblValidierung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picStammbaum
            // 
            this.picStammbaum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picStammbaum.Image = global::com.mivenia.family.Properties.Resources.Stammbaum_16;
            this.picStammbaum.Location = new System.Drawing.Point(3, 203);
            this.picStammbaum.Name = "picStammbaum";
            this.picStammbaum.Size = new System.Drawing.Size(24, 34);
            this.picStammbaum.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picStammbaum.TabIndex = 20;
            this.picStammbaum.TabStop = false;
            // 
            // linkStammbaum
            // 
            this.linkStammbaum.AutoSize = true;
            this.linkStammbaum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkStammbaum.Location = new System.Drawing.Point(33, 200);
            this.linkStammbaum.Name = "linkStammbaum";
            this.linkStammbaum.Size = new System.Drawing.Size(70, 40);
            this.linkStammbaum.TabIndex = 21;
            this.linkStammbaum.TabStop = true;
            this.linkStammbaum.Text = "linkLabel8";
            this.linkStammbaum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkStammbaum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkStammbaum_LinkClicked);
            // 
            // lblStammbaum
            // 
            this.lblStammbaum.AutoSize = true;
            this.lblStammbaum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStammbaum.Location = new System.Drawing.Point(109, 200);
            this.lblStammbaum.Name = "lblStammbaum";
            this.lblStammbaum.Size = new System.Drawing.Size(393, 40);
            this.lblStammbaum.TabIndex = 22;
            this.lblStammbaum.Text = "label8";
            this.lblStammbaum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DlgPersonVerwaltung
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::com.mivenia.family.Properties.Resources.dallaNorBackground;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(530, 317);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPersonVerwaltung";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPersonDialog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCheckSpell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPersonTabelle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picValidierung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStammbaum)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
