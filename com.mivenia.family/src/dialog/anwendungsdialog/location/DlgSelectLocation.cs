/*
 * Lets the user pick one of several geocoder proposals from a list of their names. SelectLocation
 * is the entry point: it returns null for a null or empty list, and it skips the dialog when
 * autoSelect is set and there is exactly one proposal. Otherwise it returns the picked location on
 * OK, or null on cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.dialog.anwendungsdialog.location {
    public partial class DlgSelectLocation : Form {
        private readonly IList<Location> proposals;

        public DlgSelectLocation(IList<Location> choice) {
            proposals = choice;
            InitializeComponent();
            KeyDown += OnKeyDown;

            foreach(var location in choice)
                listBoxLocations.Items.Add(location.GeocodedName);
        }

        /// <summary>
        /// KeyPreview lets the form see Escape even while the list has focus.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        public Location SelectedLocation() {
            var index = listBoxLocations.SelectedIndex;
            // The list items were added in the order of proposals, so the list index maps straight
            // to it; an index of -1 means nothing is selected.
            return index >= 0
                       ? proposals[index]
                       : null;
        }

        public static Location SelectLocation(IList<Location> proposals, bool autoSelect) {
            if (proposals == null)
                return null;
            if (!proposals.Any())
                return null;
            if (autoSelect && proposals.Count == 1)
                return proposals.First();

            var dlg = new DlgSelectLocation(proposals);
            return dlg.ShowDialog() == DialogResult.OK
                       ? dlg.SelectedLocation()
                       : null;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e) {
            buttonOk.Enabled = listBoxLocations.SelectedIndex >= 0;
        }

        private void OnDoubleClick(object sender, EventArgs e) {
            if (listBoxLocations.SelectedIndex >= 0) {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
