namespace com.mivenia.framework.gui.controls
{
    partial class XImagePanel
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.HScrollBar _hScrollBar;
        private System.Windows.Forms.VScrollBar _vScrollBar;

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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            _hScrollBar = new System.Windows.Forms.HScrollBar();
            _vScrollBar = new System.Windows.Forms.VScrollBar();
            SuspendLayout();
            // 
            // _hScrollBar
            // 
            _hScrollBar.Location = new System.Drawing.Point(32, 119);
            _hScrollBar.Name = "_hScrollBar";
            _hScrollBar.Size = new System.Drawing.Size(80, 17);
            _hScrollBar.TabIndex = 0;
            _hScrollBar.Scroll += OnScrolled;
            // 
            // _vScrollBar
            // 
            _vScrollBar.Location = new System.Drawing.Point(95, 21);
            _vScrollBar.Name = "_vScrollBar";
            _vScrollBar.Size = new System.Drawing.Size(17, 80);
            _vScrollBar.TabIndex = 1;
            _vScrollBar.Scroll += OnScrolled;
            // 
            // XImagePanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(_vScrollBar);
            Controls.Add(_hScrollBar);
            Name = "XImagePanel";
            ResumeLayout(false);
        }

        #endregion
    }
}
