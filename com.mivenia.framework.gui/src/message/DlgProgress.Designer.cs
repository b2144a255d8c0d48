namespace  com.mivenia.framework.gui.message
{
    partial class DlgProgress
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(DlgProgress));
            this._btnCancel = new System.Windows.Forms.Button();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._lblProgress = new System.Windows.Forms.Label();
            this._lblCaption = new System.Windows.Forms.Label();
            this._lblSteps = new System.Windows.Forms.Label();
            this._finishProgressTimer = new System.Windows.Forms.Timer(this.components);
            this.lblPercent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(363, 77);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 0;
            this._btnCancel.Text = "Abbrechen";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // _progressBar
            // 
            this._progressBar.Location = new System.Drawing.Point(12, 77);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(333, 23);
            this._progressBar.Step = 1;
            this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this._progressBar.TabIndex = 1;
            // 
            // _lblProgress
            // 
            this._lblProgress.Location = new System.Drawing.Point(15, 28);
            this._lblProgress.Name = "_lblProgress";
            this._lblProgress.Size = new System.Drawing.Size(423, 19);
            this._lblProgress.TabIndex = 2;
            this._lblProgress.Text = "Text";
            // 
            // _lblCaption
            // 
            this._lblCaption.AutoSize = true;
            this._lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCaption.Location = new System.Drawing.Point(15, 9);
            this._lblCaption.Name = "_lblCaption";
            this._lblCaption.Size = new System.Drawing.Size(41, 13);
            this._lblCaption.TabIndex = 3;
            this._lblCaption.Text = "label1";
            // 
            // _lblSteps
            // 
            this._lblSteps.AutoSize = true;
            this._lblSteps.Location = new System.Drawing.Point(15, 61);
            this._lblSteps.Name = "_lblSteps";
            this._lblSteps.Size = new System.Drawing.Size(23, 13);
            this._lblSteps.TabIndex = 4;
            this._lblSteps.Text = "1/x";
            // 
            // _finishProgressTimer
            // 
            this._finishProgressTimer.Interval = 200;
            // 
            // lblPercent
            // 
            this.lblPercent.AutoSize = true;
            this.lblPercent.Location = new System.Drawing.Point(318, 61);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(27, 13);
            this.lblPercent.TabIndex = 5;
            this.lblPercent.Text = "99%";
            // 
            // DlgProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(451, 112);
            this.Controls.Add(this.lblPercent);
            this.Controls.Add(this._lblSteps);
            this.Controls.Add(this._lblCaption);
            this.Controls.Add(this._lblProgress);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.ProgressBar _progressBar;
        private System.Windows.Forms.Label _lblProgress;
        private System.Windows.Forms.Label _lblCaption;
        private System.Windows.Forms.Label _lblSteps;
        private System.Windows.Forms.Timer _finishProgressTimer;
        private System.Windows.Forms.Label lblPercent;
    }
}
