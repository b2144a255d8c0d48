/*
 * Lists photos that cannot be used, one row each, and lets the user show one, remove some, ignore
 * them or cancel. Each row keeps its UnavailablePhoto in Tag, and the click handlers read the
 * choice back from there. The caller reads the outcome from DialogResult plus a property: show and
 * remove both give OK but fill SelectedPhoto or RemovePhotos, ignore gives Ignore and cancel gives
 * Cancel. Double-clicking a row runs the show handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using dallaNorRessource;
using com.mivenia.family.service.pictures;

namespace com.mivenia.family.dialog.anwendungsdialog.picture
{
    internal sealed class UnavailablePhotosDialog : Form
    {
        /// <summary>
        /// Set only by the show action, when exactly one row is selected.
        /// </summary>
        public UnavailablePhoto SelectedPhoto { get; private set; }
		
		/// <summary>
		/// Stays null unless the user confirms removal; callers have to tell it apart from
		/// SelectedPhoto, since both close with OK.
		/// </summary>
		public List<UnavailablePhoto> RemovePhotos { get; private set; }
		
		/// <summary>
		/// MultiSelect is on so removal can take several rows, while show needs exactly one.
		/// </summary>
		private readonly ListView list;

        /// <summary>
        /// With the default arguments the ignore button is shown.
        /// </summary>
        public UnavailablePhotosDialog(List<UnavailablePhoto> photos, string title = "Fotos vor GEDCOM-Export prüfen", bool allowIncompleteExport = true)
        {
            Text = title;
            Width = 1100;
            Height = 550;
            StartPosition = FormStartPosition.CenterParent;

            var info = new Label
            {
                Dock = DockStyle.Top,
                Height = 75,
                Padding = new Padding(8),
                Text = photos.Count + hg.hqn(50239)
            };

            list = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                MultiSelect = true,
                HideSelection = false
            };

            // Column width is chosen by comparing each header text with two resource strings;
            // those two columns get 270 and all others 150.
            foreach (var column in new[] { hg.hqn(39456), hg.hqn(50470), hg.hqn(50462), hg.hqn(50451), hg.hqn(50447), hg.hqn(50437) })
                list.Columns.Add(column, column == hg.hqn(50437) || column == hg.hqn(50447) ? 270 : 150);

            // The cell order must match the header order above, and Tag carries the photo back to
            // the handlers.
            foreach (var p in photos)
                list.Items.Add(new ListViewItem(new[] { p.Person.Name, p.Context, p.Title, p.Locator, p.FileName, p.Reason }) { Tag = p });

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 45 };
            var show = new Button
            {
                Text = hg.hqn(50555),
                AutoSize = true
            };
            show.Click += (s, e) =>
            {
                // With zero or several rows selected, show does nothing and the dialog stays open.
                if (list.SelectedItems.Count != 1) return;
                SelectedPhoto = (UnavailablePhoto)list.SelectedItems[0].Tag;
                DialogResult = DialogResult.OK;
            };
            list.DoubleClick += (s, e) => show.PerformClick();
            var remove = new Button
            {
                Text = hg.hqn(50539),
                AutoSize = true
            };
            remove.Click += (s, e) => {

                if (list.SelectedItems.Count == 0) return;

                // Any answer but Yes leaves the dialog open and RemovePhotos untouched.
                if (MessageBox.Show(this, hg.hqn(64179),
                    Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                // ToList makes a copy of the selection at the moment of confirmation.
                RemovePhotos = list.SelectedItems.Cast<ListViewItem>().Select(i => (UnavailablePhoto)i.Tag)
                                    .ToList();

                DialogResult = DialogResult.OK;
            };

            var ignore = new Button { Text = hg.hqn(50510), AutoSize = true, DialogResult = DialogResult.Ignore };
            var cancel = new Button { Text = hg.hqn(53556), AutoSize = true, DialogResult = DialogResult.Cancel };
            buttons.Controls.AddRange(new Control[] { show, remove });
            // The ignore button, which continues the export with photos missing, only appears when
            // an incomplete export is allowed.
            if (allowIncompleteExport)
                buttons.Controls.Add(ignore);
            buttons.Controls.Add(cancel);

            // The list is added first so it fills only the space left after the docked label and
            // button panel.
            Controls.Add(list); Controls.Add(info); Controls.Add(buttons);
            // Escape maps to cancel, and the close box also gives Cancel.
            CancelButton = cancel;
        }
    }
}
