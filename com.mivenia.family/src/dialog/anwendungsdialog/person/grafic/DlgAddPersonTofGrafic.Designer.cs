namespace com.mivenia.family.dialog.anwendungsdialog.person.grafic
{
  partial class DlgAddPersonTofGrafic
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.GroupBox grpAdditionalPersons;
    private System.Windows.Forms.RadioButton rbAncestors;
    private System.Windows.Forms.RadioButton rbNoAdditionalPersons;
    private System.Windows.Forms.RadioButton rbPartner;
    private System.Windows.Forms.RadioButton rbDescendants;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.RadioButton rbParentsAndSiblings;
    private System.Windows.Forms.RadioButton rbParents;
    private System.Windows.Forms.RadioButton rbPartnerAndChildren;
    private System.Windows.Forms.Label lblAdditional;
    private System.Windows.Forms.RadioButton rbFriends;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAddPersonTofGrafic));
      this.grpAdditionalPersons = new System.Windows.Forms.GroupBox();
      this.rbPartnerAndChildren = new System.Windows.Forms.RadioButton();
      this.rbParentsAndSiblings = new System.Windows.Forms.RadioButton();
      this.rbParents = new System.Windows.Forms.RadioButton();
      this.rbPartner = new System.Windows.Forms.RadioButton();
      this.rbDescendants = new System.Windows.Forms.RadioButton();
      this.rbAncestors = new System.Windows.Forms.RadioButton();
      this.rbNoAdditionalPersons = new System.Windows.Forms.RadioButton();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.rbFriends = new System.Windows.Forms.RadioButton();
      this.lblAdditional = new System.Windows.Forms.Label();
      this.grpAdditionalPersons.SuspendLayout();
      this.SuspendLayout();
      // 
      // grpAdditionalPersons
      // 
      this.grpAdditionalPersons.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.grpAdditionalPersons.Controls.Add(this.lblAdditional);
      this.grpAdditionalPersons.Controls.Add(this.rbFriends);
      this.grpAdditionalPersons.Controls.Add(this.rbPartnerAndChildren);
      this.grpAdditionalPersons.Controls.Add(this.rbParentsAndSiblings);
      this.grpAdditionalPersons.Controls.Add(this.rbParents);
      this.grpAdditionalPersons.Controls.Add(this.rbPartner);
      this.grpAdditionalPersons.Controls.Add(this.rbDescendants);
      this.grpAdditionalPersons.Controls.Add(this.rbAncestors);
      this.grpAdditionalPersons.Controls.Add(this.rbNoAdditionalPersons);
      this.grpAdditionalPersons.Location = new System.Drawing.Point(12, 10);
      this.grpAdditionalPersons.Name = "grpAdditionalPersons";
      this.grpAdditionalPersons.Size = new System.Drawing.Size(262, 193);
      this.grpAdditionalPersons.TabIndex = 0;
      this.grpAdditionalPersons.TabStop = false;
      this.grpAdditionalPersons.Text = "Personen in der Grafik";
      // 
      // rbPartnerAndChildren
      // 
      this.rbPartnerAndChildren.AutoSize = true;
      this.rbPartnerAndChildren.Location = new System.Drawing.Point(17, 99);
      this.rbPartnerAndChildren.Name = "rbPartnerAndChildren";
      this.rbPartnerAndChildren.Size = new System.Drawing.Size(113, 17);
      this.rbPartnerAndChildren.TabIndex = 6;
      this.rbPartnerAndChildren.TabStop = true;
      this.rbPartnerAndChildren.Text = "Partner und Kinder";
      this.rbPartnerAndChildren.UseVisualStyleBackColor = true;
      // 
      // rbParentsAndSiblings
      // 
      this.rbParentsAndSiblings.AutoSize = true;
      this.rbParentsAndSiblings.Location = new System.Drawing.Point(17, 133);
      this.rbParentsAndSiblings.Name = "rbParentsAndSiblings";
      this.rbParentsAndSiblings.Size = new System.Drawing.Size(134, 17);
      this.rbParentsAndSiblings.TabIndex = 5;
      this.rbParentsAndSiblings.TabStop = true;
      this.rbParentsAndSiblings.Text = "Eltern und Geschwister";
      this.rbParentsAndSiblings.UseVisualStyleBackColor = true;
      // 
      // rbParents
      // 
      this.rbParents.AutoSize = true;
      this.rbParents.Location = new System.Drawing.Point(17, 116);
      this.rbParents.Name = "rbParents";
      this.rbParents.Size = new System.Drawing.Size(52, 17);
      this.rbParents.TabIndex = 4;
      this.rbParents.TabStop = true;
      this.rbParents.Text = "Eltern";
      this.rbParents.UseVisualStyleBackColor = true;
      // 
      // rbPartner
      // 
      this.rbPartner.AutoSize = true;
      this.rbPartner.Location = new System.Drawing.Point(17, 82);
      this.rbPartner.Name = "rbPartner";
      this.rbPartner.Size = new System.Drawing.Size(59, 17);
      this.rbPartner.TabIndex = 3;
      this.rbPartner.TabStop = true;
      this.rbPartner.Text = "Partner";
      this.rbPartner.UseVisualStyleBackColor = true;
      // 
      // rbDescendants
      // 
      this.rbDescendants.AutoSize = true;
      this.rbDescendants.Location = new System.Drawing.Point(17, 150);
      this.rbDescendants.Name = "rbDescendants";
      this.rbDescendants.Size = new System.Drawing.Size(91, 17);
      this.rbDescendants.TabIndex = 2;
      this.rbDescendants.TabStop = true;
      this.rbDescendants.Text = "Nachkommen";
      this.rbDescendants.UseVisualStyleBackColor = true;
      // 
      // rbAncestors
      // 
      this.rbAncestors.AutoSize = true;
      this.rbAncestors.Location = new System.Drawing.Point(17, 167);
      this.rbAncestors.Name = "rbAncestors";
      this.rbAncestors.Size = new System.Drawing.Size(71, 17);
      this.rbAncestors.TabIndex = 1;
      this.rbAncestors.TabStop = true;
      this.rbAncestors.Text = "Vorfahren";
      this.rbAncestors.UseVisualStyleBackColor = true;
      // 
      // rbNoAdditionalPersons
      // 
      this.rbNoAdditionalPersons.AutoSize = true;
      this.rbNoAdditionalPersons.Checked = true;
      this.rbNoAdditionalPersons.Location = new System.Drawing.Point(17, 19);
      this.rbNoAdditionalPersons.Name = "rbNoAdditionalPersons";
      this.rbNoAdditionalPersons.Size = new System.Drawing.Size(187, 17);
      this.rbNoAdditionalPersons.TabIndex = 0;
      this.rbNoAdditionalPersons.TabStop = true;
      this.rbNoAdditionalPersons.Text = "Nur die Person";
      this.rbNoAdditionalPersons.UseVisualStyleBackColor = true;
      // 
      // btnOk
      // 
      this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Location = new System.Drawing.Point(199, 209);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 1;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(118, 209);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Abbrechen";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // rbFriends
      // 
      this.rbFriends.AutoSize = true;
      this.rbFriends.Location = new System.Drawing.Point(17, 65);
      this.rbFriends.Name = "rbFriends";
      this.rbFriends.Size = new System.Drawing.Size(64, 17);
      this.rbFriends.TabIndex = 7;
      this.rbFriends.TabStop = true;
      this.rbFriends.Text = "Freunde";
      this.rbFriends.UseVisualStyleBackColor = true;
      // 
      // lblAdditional
      // 
      this.lblAdditional.AutoSize = true;
      this.lblAdditional.Location = new System.Drawing.Point(17, 47);
      this.lblAdditional.Name = "lblAdditional";
      this.lblAdditional.Size = new System.Drawing.Size(155, 13);
      this.lblAdditional.TabIndex = 8;
      this.lblAdditional.Text = "Zusätzlich anzeigen:";
      // 
      // DlgAddPersonTofGrafic
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(286, 239);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.grpAdditionalPersons);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgAddPersonTofGrafic";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Person in der Grafik zeigen";
      this.grpAdditionalPersons.ResumeLayout(false);
      this.grpAdditionalPersons.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
