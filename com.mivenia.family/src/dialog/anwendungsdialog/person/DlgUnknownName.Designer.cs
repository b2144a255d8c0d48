using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    partial class DlgUnknownName : Form
    {
        #region Designer

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(DlgUnknownName));
            this.grpUnkonwn = new System.Windows.Forms.GroupBox();
            this.grpActions = new System.Windows.Forms.GroupBox();
            this.lblMakeItFamily = new System.Windows.Forms.Label();
            this.rbnBoth = new System.Windows.Forms.RadioButton();
            this.rbnMale = new System.Windows.Forms.RadioButton();
            this.rbnFemale = new System.Windows.Forms.RadioButton();
            this.btnBitOkayJustMakeIt = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblNameUnknown = new System.Windows.Forms.Label();
            this.grpKnow = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbxKnownNames = new System.Windows.Forms.CheckedListBox();
            this.btnUse = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpUnkonwn.SuspendLayout();
            this.grpActions.SuspendLayout();
            this.grpKnow.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpUnkonwn
            // 
            this.grpUnkonwn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpUnkonwn.Controls.Add(this.grpActions);
            this.grpUnkonwn.Controls.Add(this.lblMessage);
            this.grpUnkonwn.Controls.Add(this.lblNameUnknown);
            this.grpUnkonwn.Location = new System.Drawing.Point(12, 12);
            this.grpUnkonwn.Name = "grpUnkonwn";
            this.grpUnkonwn.Size = new System.Drawing.Size(390, 174);
            this.grpUnkonwn.TabIndex = 0;
            this.grpUnkonwn.TabStop = false;
            this.grpUnkonwn.Text = "Unbekannter Name";
            // 
            // grpActions
            // 
            this.grpActions.Controls.Add(this.lblMakeItFamily);
            this.grpActions.Controls.Add(this.rbnBoth);
            this.grpActions.Controls.Add(this.rbnMale);
            this.grpActions.Controls.Add(this.rbnFemale);
            this.grpActions.Controls.Add(this.btnBitOkayJustMakeIt);
            this.grpActions.Location = new System.Drawing.Point(9, 93);
            this.grpActions.Name = "grpActions";
            this.grpActions.Size = new System.Drawing.Size(381, 75);
            this.grpActions.TabIndex = 2;
            this.grpActions.TabStop = false;
            this.grpActions.Text = "...oder tatsächlich unbekannt?";
            // 
            // lblMakeItFamily
            // 
            this.lblMakeItFamily.AutoSize = true;
            this.lblMakeItFamily.Location = new System.Drawing.Point(7, 23);
            this.lblMakeItFamily.Name = "lblMakeItFamily";
            this.lblMakeItFamily.Size = new System.Drawing.Size(68, 13);
            this.lblMakeItFamily.TabIndex = 4;
            this.lblMakeItFamily.Text = "Erzeuge für:";
            // 
            // rbnBoth
            // 
            this.rbnBoth.AutoSize = true;
            this.rbnBoth.Location = new System.Drawing.Point(148, 43);
            this.rbnBoth.Name = "rbnBoth";
            this.rbnBoth.Size = new System.Drawing.Size(56, 17);
            this.rbnBoth.TabIndex = 3;
            this.rbnBoth.TabStop = true;
            this.rbnBoth.Text = "keine";
            this.rbnBoth.UseVisualStyleBackColor = true;
            // 
            // rbnMale
            // 
            this.rbnMale.AutoSize = true;
            this.rbnMale.Location = new System.Drawing.Point(75, 43);
            this.rbnMale.Name = "rbnMale";
            this.rbnMale.Size = new System.Drawing.Size(67, 17);
            this.rbnMale.TabIndex = 2;
            this.rbnMale.TabStop = true;
            this.rbnMale.Text = "begrenzt";
            this.rbnMale.UseVisualStyleBackColor = true;
            // 
            // rbnFemale
            // 
            this.rbnFemale.AutoSize = true;
            this.rbnFemale.Location = new System.Drawing.Point(6, 43);
            this.rbnFemale.Name = "rbnFemale";
            this.rbnFemale.Size = new System.Drawing.Size(63, 17);
            this.rbnFemale.TabIndex = 1;
            this.rbnFemale.TabStop = true;
            this.rbnFemale.Text = "aller";
            this.rbnFemale.UseVisualStyleBackColor = true;
            // 
            // btnBitOkayJustMakeIt
            // 
            this.btnBitOkayJustMakeIt.Location = new System.Drawing.Point(244, 40);
            this.btnBitOkayJustMakeIt.Name = "btnBitOkayJustMakeIt";
            this.btnBitOkayJustMakeIt.Size = new System.Drawing.Size(125, 23);
            this.btnBitOkayJustMakeIt.TabIndex = 0;
            this.btnBitOkayJustMakeIt.Text = "aber sowas von";
            this.btnBitOkayJustMakeIt.UseVisualStyleBackColor = true;
            this.btnBitOkayJustMakeIt.Click += new System.EventHandler(this.OnBtnOkClicked);
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(6, 50);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(384, 40);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "Warnung - ð@Ø\'TPLPP";
            // 
            // lblNameUnknown
            // 
            this.lblNameUnknown.AutoSize = true;
            this.lblNameUnknown.Location = new System.Drawing.Point(7, 25);
            this.lblNameUnknown.Name = "lblNameUnknown";
            this.lblNameUnknown.Size = new System.Drawing.Size(43, 13);
            this.lblNameUnknown.TabIndex = 0;
            this.lblNameUnknown.Text = "Name: ";
            // 
            // grpKnow
            // 
            this.grpKnow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpKnow.Controls.Add(this.label2);
            this.grpKnow.Controls.Add(this.lbxKnownNames);
            this.grpKnow.Location = new System.Drawing.Point(12, 198);
            this.grpKnow.Name = "grpKnow";
            this.grpKnow.Size = new System.Drawing.Size(390, 191);
            this.grpKnow.TabIndex = 1;
            this.grpKnow.TabStop = false;
            this.grpKnow.Text = "Abwandlung eines bekannten Namens";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(289, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Wählen Sie diesen Namen, um den bekannten Namen zu verwenden";
            // 
            // lbxKnownNames
            // 
            this.lbxKnownNames.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbxKnownNames.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbxKnownNames.FormattingEnabled = true;
            this.lbxKnownNames.Location = new System.Drawing.Point(9, 45);
            this.lbxKnownNames.Name = "lbxKnownNames";
            this.lbxKnownNames.Size = new System.Drawing.Size(369, 120);
            this.lbxKnownNames.TabIndex = 0;
            // 
            // btnUse
            // 
            this.btnUse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUse.Location = new System.Drawing.Point(327, 401);
            this.btnUse.Name = "btnUse";
            this.btnUse.Size = new System.Drawing.Size(75, 23);
            this.btnUse.TabIndex = 2;
            this.btnUse.Text = "OK";
            this.btnUse.UseVisualStyleBackColor = true;
            this.btnUse.Click += new System.EventHandler(this.SetCorrectionNameClicked);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(246, 402);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Abbruch";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.CancelCorrectionClicked);
            // 
            // DlgUnknownName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 432);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnUse);
            this.Controls.Add(this.grpKnow);
            this.Controls.Add(this.grpUnkonwn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(430, 600);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(430, 430);
            this.Name = "DlgUnkonwnName";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Navigationsassistent";
            this.grpUnkonwn.ResumeLayout(false);
            this.grpUnkonwn.PerformLayout();
            this.grpActions.ResumeLayout(false);
            this.grpActions.PerformLayout();
            this.grpKnow.ResumeLayout(false);
            this.grpKnow.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code

        private System.Windows.Forms.GroupBox grpUnkonwn;
        private Label lblNameUnknown;
        private Label lblMessage;
        private GroupBox grpKnow;
        private Label label2;
        private CheckedListBox lbxKnownNames;
        private Button btnUse;
        private Button btnCancel;
        private GroupBox grpActions;
        private Button btnBitOkayJustMakeIt;
        private RadioButton rbnBoth;
        private RadioButton rbnMale;
        private RadioButton rbnFemale;
        private Label lblMakeItFamily;

        #endregion Designer
    }
}
