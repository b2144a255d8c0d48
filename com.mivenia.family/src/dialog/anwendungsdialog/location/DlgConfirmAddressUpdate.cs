/*
 * Lets the user confirm which geocoded properties should overwrite a set of stored locations, then
 * applies them. AddressUpdateConfirmed pairs each location with the geocoded result, and the first
 * pair decides whether the dialog appears and supplies its rows. When the form closes, each
 * unchecked row's granularity is rejected on every pair, and only after that does
 * AddressUpdateConfirmed apply the updates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.grid;
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.dialog.anwendungsdialog.location {
    public partial class DlgConfirmAddressUpdate : Form {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (DlgConfirmAddressUpdate));
        private readonly IEnumerable<LocationUpdate> addressUpdates;

        public static bool AddressUpdateConfirmed(IEnumerable<Location> addresses, Location geoCoded) {
            using (LogManager.GetTracer(Logger)) {
                // ToList builds the pairs once, so the DisagreeOn calls from the dialog and the
                // later updates act on the same objects. The addresses must not be empty, because
                // First throws otherwise.
                var addressUpdates = addresses.Select(address => new LocationUpdate(address, geoCoded)).ToList();
                if (addressUpdates.First().ShouldAskUser())
                    if (new DlgConfirmAddressUpdate(addressUpdates).ShowDialog() != DialogResult.OK)
                        return false;

                foreach (var addressUpdate in addressUpdates)
                    addressUpdate.UpdateAddressData();
                return addressUpdates.Any();
            }
        }

        private DlgConfirmAddressUpdate(IEnumerable<LocationUpdate> addressUpdates) {
            using (LogManager.GetTracer(Logger)) {
                this.addressUpdates = addressUpdates;
                InitializeComponent();

                GridFormatter.ApplyDefaultGridStyle(dataGridView, false);

                foreach (var changes in addressUpdates.First().ShouldAskForChanges())
                    dataGridView.Rows.Add(changes.Granularity, true, changes.Name, changes.OldValue, changes.GeocodedValue);
            }
        }
        
        private void OnFormClosing(object sender, FormClosingEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                dataGridView.ClearSelection();
                // Clearing the current cell ends any edit in progress, so the value of a checkbox
                // clicked just before closing is committed before it is read.
                dataGridView.CurrentCell = null;
                
                foreach (DataGridViewRow row in dataGridView.Rows) {
                    var granularity = (Granularity) row.Cells[0].Value;
                    var checkBox = (bool) row.Cells[1].Value;
                    if (!checkBox)
                        foreach (var addressUpdate in addressUpdates)
                            addressUpdate.DisagreeOn(granularity);
                }
            }
        }
    }
}
