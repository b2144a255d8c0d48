namespace com.mivenia.family.dialog.anwendungsdialog.person.contactdata
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class DlgAddContact : Form
    {
    	private System.ComponentModel.IContainer components;
    	private System.Windows.Forms.GroupBox grpType;
    	private System.Windows.Forms.RadioButton rbMobil;
    	private System.Windows.Forms.RadioButton rbPhone;
    	private System.Windows.Forms.RadioButton rbEmail;
    	private System.Windows.Forms.RadioButton rbWebsite;
    	private System.Windows.Forms.RadioButton rbOther;
    	private Button ButOk;
    	private Button ButCancel;
    	
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Code
        
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(DlgAddContact));
            this.grpType = new System.Windows.Forms.GroupBox();
            this.rbOther = new System.Windows.Forms.RadioButton();
            this.rbWebsite = new System.Windows.Forms.RadioButton();
            this.rbEmail = new System.Windows.Forms.RadioButton();
            this.rbMobil = new System.Windows.Forms.RadioButton();
            this.rbPhone = new System.Windows.Forms.RadioButton();
            this.ButOk = new System.Windows.Forms.Button();
            this.ButCancel = new System.Windows.Forms.Button();
            this.grpType.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpType
            // 
            this.grpType.Controls.Add(this.rbOther);
            this.grpType.Controls.Add(this.rbWebsite);
            this.grpType.Controls.Add(this.rbEmail);
            this.grpType.Controls.Add(this.rbMobil);
            this.grpType.Controls.Add(this.rbPhone);
            this.grpType.Location = new System.Drawing.Point(12, 12);
            this.grpType.Name = "grpType";
            this.grpType.Size = new System.Drawing.Size(240, 138);
            this.grpType.TabIndex = 0;
            this.grpType.TabStop = false;
            this.grpType.Text = "Kontaktart";
            // 
            // rbOther
            // 
            this.rbOther.AutoSize = true;
            this.rbOther.Location = new System.Drawing.Point(20, 111);
            this.rbOther.Name = "rbOther";
            this.rbOther.Size = new System.Drawing.Size(70, 17);
            this.rbOther.TabIndex = 4;
            this.rbOther.TabStop = true;
            this.rbOther.Text = "Sonstiges";
            this.rbOther.UseVisualStyleBackColor = true;
            // 
            // rbWebsite
            // 
            this.rbWebsite.AutoSize = true;
            this.rbWebsite.Location = new System.Drawing.Point(20, 88);
            this.rbWebsite.Name = "rbWebsite";
            this.rbWebsite.Size = new System.Drawing.Size(95, 17);
            this.rbWebsite.TabIndex = 3;
            this.rbWebsite.TabStop = true;
            this.rbWebsite.Text = "Internetadresse";
            this.rbWebsite.UseVisualStyleBackColor = true;
            // 
            // rbEmail
            // 
            this.rbEmail.AutoSize = true;
            this.rbEmail.Location = new System.Drawing.Point(20, 65);
            this.rbEmail.Name = "rbEmail";
            this.rbEmail.Size = new System.Drawing.Size(107, 17);
            this.rbEmail.TabIndex = 2;
            this.rbEmail.TabStop = true;
            this.rbEmail.Text = "E-Mail Adresse";
            this.rbEmail.UseVisualStyleBackColor = true;
            // 
            // rbMobil
            // 
            this.rbMobil.AutoSize = true;
            this.rbMobil.Location = new System.Drawing.Point(20, 42);
            this.rbMobil.Name = "rbMobil";
            this.rbMobil.Size = new System.Drawing.Size(82, 17);
            this.rbMobil.TabIndex = 1;
            this.rbMobil.TabStop = true;
            this.rbMobil.Text = "Handynummer";
            this.rbMobil.UseVisualStyleBackColor = true;
            // 
            // rbPhone
            // 
            this.rbPhone.AutoSize = true;
            this.rbPhone.Checked = true;
            this.rbPhone.Location = new System.Drawing.Point(20, 19);
            this.rbPhone.Name = "rbPhone";
            this.rbPhone.Size = new System.Drawing.Size(97, 17);
            this.rbPhone.TabIndex = 0;
            this.rbPhone.TabStop = true;
            this.rbPhone.Text = "Telefonnummer";
            this.rbPhone.UseVisualStyleBackColor = true;
            // 
            // ButOk
            // 
            this.ButOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButOk.Location = new System.Drawing.Point(177, 156);
            this.ButOk.Name = "ButOk";
            this.ButOk.Size = new System.Drawing.Size(75, 23);
            this.ButOk.TabIndex = 1;
            this.ButOk.Text = "&Ok";
            this.ButOk.UseVisualStyleBackColor = true;
            // 
            // ButCancel
            // 
            this.ButCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButCancel.Location = new System.Drawing.Point(96, 156);
            this.ButCancel.Name = "ButCancel";
            this.ButCancel.Size = new System.Drawing.Size(75, 23);
            this.ButCancel.TabIndex = 2;
            this.ButCancel.Text = "&Abbrechen";
            this.ButCancel.UseVisualStyleBackColor = true;
            // 
            // FrmAddContact
            // 
            this.AcceptButton = this.ButOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButCancel;
            this.ClientSize = new System.Drawing.Size(264, 190);
            this.Controls.Add(this.ButCancel);
            this.Controls.Add(this.ButOk);
            this.Controls.Add(this.grpType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAddContact";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kontakt hinzufügen";
            this.grpType.ResumeLayout(false);
            this.grpType.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
