namespace com.mivenia.framework.gui.dialog.bausteine
{
    partial class InfoPanelPopup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.Panel _panelInfo;
        private System.Windows.Forms.Panel _panelDialog;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new Properties.PlaceholderResourceManager(typeof(InfoPanelPopup));
            this._panelInfo = new System.Windows.Forms.Panel();
            this._panelDialog = new System.Windows.Forms.Panel();
            this.SuspendLayout();

            // 
            // infoPanel
            // 
            this._panelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this._panelInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._panelInfo.Location = new System.Drawing.Point(2, 2);
            this._panelInfo.Margin = new System.Windows.Forms.Padding(0);
            this._panelInfo.Name = "_panelInfo";
            this._panelInfo.Size = new System.Drawing.Size(654, 120);
            this._panelInfo.TabIndex = 1;

            // 
            // dialogPanel
            // 
            this._panelDialog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this._panelDialog.BackColor = System.Drawing.SystemColors.Control;
            this._panelDialog.Location = new System.Drawing.Point(2, 128);
            this._panelDialog.Name = "_panelDialog";
            this._panelDialog.Size = new System.Drawing.Size(654, 195);
            this._panelDialog.TabIndex = 2;

            // 
            // InfoPanelPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(656, 323);
            this.Controls.Add(this._panelDialog);
            this.Controls.Add(this._panelInfo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoPanelPopup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "InfoPanelPopup";
            this.ResumeLayout(false);
        }
  #endregion
  }
}
