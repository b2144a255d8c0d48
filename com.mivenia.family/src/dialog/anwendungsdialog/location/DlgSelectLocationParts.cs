/*
 * Lets the user choose which comma-separated parts of a location's custom path to keep.
 * SelectLocationParts opens the dialog only when the path contains a comma. The constructor fills
 * one ticked row per non-empty part, and Reset refills the grid from the hierarchical path
 * instead. On OK, the FormClosing handler joins the ticked parts back into CustomPath and clears
 * the geocoding. On Cancel, nothing in the location is changed.
 */
using System;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.family.businessobjects.location;
using com.mivenia.framework.gui.grid;
using System.Linq;

namespace com.mivenia.family.dialog.anwendungsdialog.location {
    public class DlgSelectLocationParts : Form {
        /// <summary>
        /// Holds the location whose CustomPath is rewritten when the dialog closes with OK.
        /// </summary>
        private readonly Location locationToEdit;
        private System.ComponentModel.IContainer components;
        private DataGridView gridLocationParts;
        private Button btnCancel;
        private Button btnOk;
        private DataGridViewCheckBoxColumn colSelected;
        private DataGridViewTextBoxColumn colLocationPart;
        private Button btnReset;
        private static readonly ILog logger = LogManager.GetLogger(typeof (DlgSelectLocationParts));

        /// <summary>
        /// Returns false only when the dialog was shown and not confirmed with OK.
        /// </summary>
        public static bool SelectLocationParts(ref Location location) {
            // The tracer is disposed in finally, so it is closed on both return and exception, as
            // the using blocks elsewhere do.
            LogManager.Tracer log = LogManager.GetTracer(logger);
            try {
                bool bOk = true;
                // A name without a comma has only one part, so no dialog is shown and the call
                // returns true.
                if (location.CustomPath.Contains(',')) {
                    // ShowDialog blocks until the form closes, so on an OK result OnFormClosing
                    // has already rewritten CustomPath.
                    if (new DlgSelectLocationParts(location).ShowDialog() != DialogResult.OK) {
                        bOk = false;
                    }
                }
                return bOk;
            } finally {
                if (log != null)
                    ((IDisposable)log).Dispose();
            }
        }

        private DlgSelectLocationParts(Location location) {
            using (LogManager.GetTracer(logger)) {
                locationToEdit = location;
                InitializeComponent();
                // The handler runs however the form closes and filters on DialogResult itself.
                FormClosing += (OnFormClosing);
                GridFormatter.ApplyDefaultGridStyle(gridLocationParts, false);
                // Parts are not trimmed, so "a, b,,c" gives rows "a", " b" and "c", each starting
                // ticked.
                var locationParts = locationToEdit.CustomPath.Split(new[] {','});
                for (int i = 0; i < locationParts.Length; i++) {
                    string part = locationParts[i];
                    // Empty parts such as those from ",," or a trailing comma get no row and
                    // vanish from the rebuilt name.
                    if(string.IsNullOrEmpty(part))
                        continue;

                    gridLocationParts.Rows.Add(true, part);
                }
            }
        }

        private void OnResetClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(logger)) {
                // Clearing first makes Reset replace the rows rather than append to them, so
                // earlier ticks are lost.
                gridLocationParts.Rows.Clear();
                // Reset shows the parts of the name built from the location's hierarchy; the location
                // itself changes only on OK.
                string[] locationParts = locationToEdit.HierarchicalPath().Split(new[] { ',' });
                foreach (string part in locationParts) {
                    if (string.IsNullOrEmpty(part)) {
                        continue;
                    }

                    gridLocationParts.Rows.Add(true, part);
                }
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e) {
            using (LogManager.GetTracer(logger)) {
                // Only OK rebuilds the name; cancel or closing the window leaves the location
                // untouched.
                if (DialogResult != DialogResult.OK)
                    return;

                // Clearing the current cell commits a checkbox edit still in progress, so a box
                // ticked just before pressing OK is counted.
                gridLocationParts.ClearSelection();
                gridLocationParts.CurrentCell = null;

                // The empty string marks that no part has been added yet, and if no box is ticked
                // CustomPath ends up empty.
                string location = String.Empty;

                foreach (DataGridViewRow row in gridLocationParts.Rows) {
                    // Rows are matched through the checkbox column's name; renaming colSelected's
                    // Name breaks this lookup and silently drops every part.
                    if (row.Cells[hg.hqn(168227)] is DataGridViewCheckBoxCell checkBoxCell) {
                        // A cell whose value is null converts to false and counts as unticked.
                        bool isChecked = Convert.ToBoolean(checkBoxCell.Value);

                        if (isChecked) {
                            // With rows "a", "b", "c" and only "b" unticked, the loop yields "a",
                            // then "a" joined to "c".
                            string locationPart = (string)row.Cells[hg.hqn(168220)].Value;
                            // The first ticked part starts the name without a leading separator;
                            // later parts are joined after it.
                            if (string.IsNullOrEmpty(location))
                                location =
                                    locationPart;
                            else
                                location += hg.hqn(8339) + locationPart;
                        }
                    }
                }

                locationToEdit.CustomPath = location;
                // The rebuilt name may no longer match the stored map position, so the position is
                // dropped even when every part stays ticked.
                locationToEdit.RemoveGeocoding();
            }
        }

        /// <summary>
        /// Only the designer container is disposed here, and only on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK and Cancel carry a DialogResult, so clicking either closes the form with that result
        /// for OnFormClosing to read. Reset has none and keeps the dialog open.
        /// </summary>
        private void InitializeComponent() {
            var resources =
                new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof (DlgSelectLocationParts));
            gridLocationParts = new System.Windows.Forms.DataGridView();
            colSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            colLocationPart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            btnCancel = new System.Windows.Forms.Button();
            btnOk = new System.Windows.Forms.Button();
            btnReset = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize) (this.gridLocationParts)).BeginInit();
            this.SuspendLayout();
            this.gridLocationParts.AllowUserToAddRows = false;
            this.gridLocationParts.AllowUserToDeleteRows = false;
            this.gridLocationParts.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top |
                                                                       System.Windows.Forms.AnchorStyles.Bottom)
                                                                      | System.Windows.Forms.AnchorStyles.Left)
                                                                     | System.Windows.Forms.AnchorStyles.Right)));
            this.gridLocationParts.ColumnHeadersHeightSizeMode =
                System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLocationParts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colSelected,
                this.colLocationPart});
            this.gridLocationParts.Location = new System.Drawing.Point(12, 12);
            this.gridLocationParts.Name = hg.hqn(168201);
            this.gridLocationParts.Size = new System.Drawing.Size(593, 214);
            this.gridLocationParts.TabIndex = 0;
            this.colSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSelected.HeaderText = hg.hqn(168316);
            this.colSelected.Name = hg.hqn(168227);
            this.colSelected.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSelected.Width = 81;
            this.colLocationPart.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colLocationPart.HeaderText = hg.hqn(67966);
            this.colLocationPart.Name = hg.hqn(168220);
            this.colLocationPart.ReadOnly = true;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom |
                                                                      System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(530, 232);
            this.btnCancel.Name = hg.hqn(78156);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = hg.hqn(53556);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom |
                                                                      System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(449, 232);
            this.btnOk.Name = hg.hqn(83857);
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = hg.hqn(74086);
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnReset.Anchor =
                ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom
                                                       | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReset.Location = new System.Drawing.Point(12, 232);
            this.btnReset.Name = hg.hqn(168298);
            this.btnReset.Size = new System.Drawing.Size(150, 23);
            this.btnReset.TabIndex = 3;
            this.btnReset.Text = hg.hqn(168294);
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += (OnResetClick);
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(617, 267);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gridLocationParts);
            this.Icon = resources.GetObject(hg.hqn(54890)) as System.Drawing.Icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size((473), (305));
            this.Name = hg.hqn(168276);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = hg.hqn(169659);
            ((System.ComponentModel.ISupportInitialize) (this.gridLocationParts)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
