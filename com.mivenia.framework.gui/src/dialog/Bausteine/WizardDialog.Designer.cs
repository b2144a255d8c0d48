using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    public partial class WizardDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;
        private System.Windows.Forms.SplitContainer _wizardPanels;
        private System.Windows.Forms.Panel _panelInfo;
        private System.Windows.Forms.Panel _panelWizardbuttons;
        private System.Windows.Forms.TableLayoutPanel _layoutMgrSteps;
        private System.Windows.Forms.Panel _panelWizard;
        private System.Windows.Forms.Button _btnWizardNext;
        private System.Windows.Forms.Button _btnWizardBack;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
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
            this._wizardPanels = new System.Windows.Forms.SplitContainer();
            this._panelInfo = new System.Windows.Forms.Panel();
            this._panelWizardbuttons = new System.Windows.Forms.Panel();
            this._layoutMgrSteps = new System.Windows.Forms.TableLayoutPanel();
            this._panelWizard = new System.Windows.Forms.Panel();
            this._btnWizardNext = new System.Windows.Forms.Button();
            this._btnWizardBack = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this._wizardPanels.SuspendLayout();
            this._panelWizardbuttons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _wizardPanels
            // 
            this._wizardPanels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._wizardPanels.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._wizardPanels.Location = new System.Drawing.Point(0, 0);
            this._wizardPanels.Name = "_wizardPanels";
            this._wizardPanels.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this._wizardPanels.Size = new System.Drawing.Size(748, 384);
            this._wizardPanels.SplitterDistance = 36;
            this._wizardPanels.TabIndex = 0;
            // 
            // _panelInfo
            // 
            this._panelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._panelInfo.Location = new System.Drawing.Point(2, 1);
            this._panelInfo.Name = "_panelInfo";
            this._panelInfo.Size = new System.Drawing.Size(574, 120);
            this._panelInfo.TabIndex = 0;
            // 
            // _panelWizardbuttons
            // 
            this._panelWizardbuttons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._panelWizardbuttons.Controls.Add(this._layoutMgrSteps);
            this._panelWizardbuttons.Location = new System.Drawing.Point(-1, 129);
            this._panelWizardbuttons.Name = "_panelWizardbuttons";
            this._panelWizardbuttons.Size = new System.Drawing.Size(577, 23);
            this._panelWizardbuttons.TabIndex = 1;
            // 
            // _layoutMgrSteps
            // 
            this._layoutMgrSteps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._layoutMgrSteps.AutoSize = true;
            this._layoutMgrSteps.ColumnCount = 1;
            this._layoutMgrSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._layoutMgrSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._layoutMgrSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._layoutMgrSteps.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this._layoutMgrSteps.Location = new System.Drawing.Point(3, 0);
            this._layoutMgrSteps.Name = "_layoutMgrSteps";
            this._layoutMgrSteps.Padding = new System.Windows.Forms.Padding(4);
            this._layoutMgrSteps.RowCount = 1;
            this._layoutMgrSteps.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this._layoutMgrSteps.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this._layoutMgrSteps.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 50F));
            this._layoutMgrSteps.Size = new System.Drawing.Size(571, 23);
            this._layoutMgrSteps.TabIndex = 0;
            // 
            // _panelWizard
            // 
            this._panelWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._panelWizard.Location = new System.Drawing.Point(2, 158);
            this._panelWizard.Name = "_panelWizard";
            this._panelWizard.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this._panelWizard.Size = new System.Drawing.Size(574, 156);
            this._panelWizard.TabIndex = 2;
            // 
            // _btnWizardNext
            // 
            this._btnWizardNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnWizardNext.Location = new System.Drawing.Point(484, 2);
            this._btnWizardNext.Name = "_btnWizardNext";
            this._btnWizardNext.Size = new System.Drawing.Size(75, 23);
            this._btnWizardNext.TabIndex = 3;
            this._btnWizardNext.Text = "Weiter";
            this._btnWizardNext.UseVisualStyleBackColor = true;
            this._btnWizardNext.Click += BtnWizardNextClick;
            // 
            // _btnWizardBack
            // 
            this._btnWizardBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnWizardBack.Location = new System.Drawing.Point(403, 2);
            this._btnWizardBack.Name = "_btnWizardBack";
            this._btnWizardBack.Size = new System.Drawing.Size(75, 23);
            this._btnWizardBack.TabIndex = 4;
            this._btnWizardBack.Text = "Zurück";
            this._btnWizardBack.UseVisualStyleBackColor = true;
            this._btnWizardBack.Click += BtnWizardBackClick;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this._btnWizardBack);
            this.panel1.Controls.Add(this._btnWizardNext);
            this.panel1.Location = new System.Drawing.Point(2, 318);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
            this.panel1.Size = new System.Drawing.Size(574, 28);
            this.panel1.TabIndex = 3;
            // 
            // WizardDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(577, 346);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._panelWizard);
            this.Controls.Add(this._panelWizardbuttons);
            this.Controls.Add(this._panelInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this._wizardPanels.ResumeLayout(false);
            this._panelWizardbuttons.ResumeLayout(false);
            this._panelWizardbuttons.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Vom Komponenten-Designer generierter Code

    }
}
