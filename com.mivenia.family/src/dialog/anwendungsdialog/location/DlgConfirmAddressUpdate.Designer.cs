using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.location {
    partial class DlgConfirmAddressUpdate {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            var resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof (DlgConfirmAddressUpdate));
            this.dataGridView = new DataGridView();
            this.dgvColumnGranularity = new DataGridViewTextBoxColumn();
            this.dgvColumnUpdate = new DataGridViewCheckBoxColumn();
            this.dgvColumnProperty = new DataGridViewTextBoxColumn();
            this.dgvColumnOldData = new DataGridViewTextBoxColumn();
            this.dgvColumnNewData = new DataGridViewTextBoxColumn();
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            ((ISupportInitialize) (this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom)
                                                          | AnchorStyles.Left)
                                                         | AnchorStyles.Right)));
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.dgvColumnGranularity,
                this.dgvColumnUpdate,
                this.dgvColumnProperty,
                this.dgvColumnOldData,
                this.dgvColumnNewData});
            this.dataGridView.Location = new Point(12, 12);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new Size(593, 214);
            this.dataGridView.TabIndex = 0;
            // 
            // dgvColumnGranularity
            // 
            this.dgvColumnGranularity.HeaderText = "Granularity";
            this.dgvColumnGranularity.Name = "dgvColumnGranularity";
            this.dgvColumnGranularity.ReadOnly = true;
            this.dgvColumnGranularity.Visible = false;
            // 
            // dgvColumnUpdate
            // 
            this.dgvColumnUpdate.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvColumnUpdate.HeaderText = "Update";
            this.dgvColumnUpdate.Name = "dgvColumnUpdate";
            this.dgvColumnUpdate.Width = 74;
            // 
            // dgvColumnProperty
            // 
            this.dgvColumnProperty.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvColumnProperty.HeaderText = "Property";
            this.dgvColumnProperty.Name = "dgvColumnProperty";
            this.dgvColumnProperty.ReadOnly = true;
            this.dgvColumnProperty.Width = 78;
            // 
            // dgvColumnOldData
            // 
            this.dgvColumnOldData.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgvColumnOldData.HeaderText = "Old Data";
            this.dgvColumnOldData.Name = "dgvColumnOldData";
            // 
            // dgvColumnNewData
            // 
            this.dgvColumnNewData.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgvColumnNewData.HeaderText = "New Data";
            this.dgvColumnNewData.Name = "dgvColumnNewData";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(530, 232);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(449, 232);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // DlgConfirmAddressUpdate
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(617, 267);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.dataGridView);
            this.Icon = ((Icon) (resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(473, 305);
            this.Name = "DlgConfirmAddressUpdate";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Confirm Address Update";
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            ((ISupportInitialize) (this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DataGridView dataGridView;
        private Button buttonCancel;
        private Button buttonOk;
        private DataGridViewTextBoxColumn dgvColumnGranularity;
        private DataGridViewCheckBoxColumn dgvColumnUpdate;
        private DataGridViewTextBoxColumn dgvColumnProperty;
        private DataGridViewTextBoxColumn dgvColumnOldData;
        private DataGridViewTextBoxColumn dgvColumnNewData;
    }
}
