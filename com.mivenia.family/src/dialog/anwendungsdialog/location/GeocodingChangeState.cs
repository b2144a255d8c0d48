using System.Windows.Forms;
using com.mivenia.framework.states.custom;
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.dialog.anwendungsdialog.location {
    /// <summary>
    /// Undo and redo of a geocoded location shown in a text box. Null is replaced by an empty
    /// geocoded location so comparisons and display never meet null.
    /// </summary>
    public class GeocodingChangeState : CustomChangeState<Location> {
        private readonly TextBox textBox;

        public GeocodingChangeState(TextBox textBox) {
            Name = textBox.Name;
            this.textBox = textBox;
        }

        private Location returnLocation;
        private Location initLocation = NotNull(null);
        private Location saveLocation = NotNull(null);

        public void InitializeLocation(Location location) {
            SetContent(true, NotNull(location));
        }

        public void GeocodeLocation(Location location) {
            SetContent(false, NotNull(location));
        }

        public void RemoveGeoding() {
            SetContent(false, NotNull(null));
        }

        #region implementation of CustomChangeState
        public override Control WatchedControl { get { return textBox; } }

        /// <summary>
        /// Keeps copies of its own, so the given location is never copied onto itself and undo
        /// shows its geocoding as it was here.
        /// </summary>
        protected override void InitializeContent(Location content) {
            initLocation = NotNull(null);
            initLocation.CopyGeocoded(NotNull(content));
            returnLocation = NotNull(null);
        }
        protected override bool CompareToInitial(Location content) {
            // Equality is by geocoded string only, so locations with the same text count as
            // unchanged.
            return NotNull(content).GeocodedString() == initLocation.GeocodedString();
        }
        /// <summary>
        /// Copies into a new current object rather than into the old one, which after a save or an
        /// undo is also the initial one.
        /// </summary>
        protected override void SetCurrentContent(Location content) {
            returnLocation = NotNull(null);
            returnLocation.CopyGeocoded(NotNull(content));
        }
        protected override void DisplayCurrentContent() {
            textBox.Text = returnLocation.GeocodedString();
        }
        protected override void SaveContent() {
            initLocation = returnLocation;
        }
        /// <summary>
        /// Keeps the current location so redo can restore it; only one undo step is held.
        /// </summary>
        protected override void UndoContent() {
            saveLocation = returnLocation;
            returnLocation = initLocation;
        }
        protected override void RedoContent() {
            returnLocation = saveLocation;
        }
        #endregion

        private static Location NotNull(Location location) {
            return location ?? Location.FromGeocoder(string.Empty);
        }
    }
}
