namespace com.mivenia.family.dialog.anwendungsdialog.tools
{
  partial class DlgCutToSize
  {
    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(com.mivenia.family.dialog.anwendungsdialog.tools.DlgCutToSize));
      pictureBox = new System.Windows.Forms.PictureBox();
      btnOk = new com.mivenia.framework.gui.controls.FramelessImageButton();
      btnCancel = new com.mivenia.framework.gui.controls.FramelessImageButton();
      ((System.ComponentModel.ISupportInitialize)(pictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox
      // 
      pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
      pictureBox.Location = new System.Drawing.Point(0, 0);
      pictureBox.Name = "pictureBox";
      pictureBox.Size = new System.Drawing.Size(624, 441);
      pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      pictureBox.TabIndex = 0;
      pictureBox.TabStop = false;
      pictureBox.MouseLeave += new System.EventHandler(this.PictureBox_MouseLeave);
      pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBox_MouseMove);
      pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_MouseDown);
      pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBox_Paint);
      pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_MouseUp);
      // 
      // btnOk
      // 
      btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      btnOk.AutoSize = true;
      btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      btnOk.FlatAppearance.BorderSize = 0;
      btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      btnOk.Image = com.mivenia.family.Properties.Resources.Cut_16;
      btnOk.Location = new System.Drawing.Point(562, 407);
      btnOk.Name = "btnOk";
      btnOk.Size = new System.Drawing.Size(22, 22);
      btnOk.TabIndex = 137;
      btnOk.TabStop = false;
      btnOk.UseVisualStyleBackColor = true;
      btnOk.Click += new System.EventHandler(this.BtnOk_Click);
      // 
      // btnCancel
      // 
      btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      btnCancel.AutoSize = true;
      btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      btnCancel.FlatAppearance.BorderSize = 0;
      btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      btnCancel.Image = com.mivenia.family.Properties.Resources.Undo_16;
      btnCancel.Location = new System.Drawing.Point(590, 407);
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new System.Drawing.Size(22, 22);
      btnCancel.TabIndex = 138;
      btnCancel.TabStop = false;
      btnCancel.UseVisualStyleBackColor = true;
      btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
      // 
      // DlgCutToSize
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(624, 441);
      this.Controls.Add(btnCancel);
      this.Controls.Add(btnOk);
      this.Controls.Add(pictureBox);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(300, 200);
      this.Name = "DlgCutToSize";
      this.Text = "Schnitt";
      ((System.ComponentModel.ISupportInitialize)(pictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private com.mivenia.framework.gui.controls.FramelessImageButton btnOk;
    private com.mivenia.framework.gui.controls.FramelessImageButton btnCancel;

    private System.Windows.Forms.PictureBox pictureBox;
  }
}
