// LightBox of the maker's LightBoxControl library (its source is missing): written from DlgLightBox's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LightBoxControl.Controls
{
    /// <summary>
    /// Thumbnail grid with a preview. Images come as a file list (AddImages) or page by page from
    /// ImageProvider (DisplayQuery); a click selects (toggles when many images are accepted), the
    /// accept button or a double click hands the selection to the accepted handlers.
    /// </summary>
    public class LightBox : UserControl
    {
        public delegate void SingleImageSelectedHandler(string fileName);

        /// <summary>
        /// A null entry is a slot DisplayQuery reserved that ImageProvider has not filled yet; it
        /// is drawn as an ellipsis and can't be selected.
        /// </summary>
        private readonly List<string> _images = new List<string>();
        private readonly HashSet<int> _selected = new HashSet<int>();
        /// <summary>
        /// Keyed by file name; an unreadable file is cached as null, so it isn't read again and its
        /// name is drawn instead.
        /// </summary>
        private readonly Dictionary<string, Image> _thumbnails = new Dictionary<string, Image>();
        private readonly PictureBox _grid = new PictureBox { Name = "imageGrid", Dock = DockStyle.Fill };
        private readonly VScrollBar _scroll = new VScrollBar { Name = "rowScroll", Dock = DockStyle.Right };
        private readonly PictureBox _preview = new PictureBox { Name = "imagePreview", Dock = DockStyle.Right, Width = 280, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
        private readonly Label _status = new Label { Name = "imageStatus", AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly Button _accept = new Button { Name = "btnAccept", Text = "Übernehmen", AutoSize = true };
        private readonly Button _handOverQuery = new Button { Name = "btnHandOverQuery", Text = "Übergeben", AutoSize = true, Visible = false };
        private readonly Button _handOverImage = new Button { Name = "btnHandOverImage", Text = "Bild übergeben", AutoSize = true, Visible = false };
        private readonly ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// -1 while no image is current, which makes the status read "0 / N".
        /// </summary>
        private int _current = -1;
        /// <summary>
        /// Next slot AddImageScope.AddImage writes to during an ImageProvider call; int.MaxValue
        /// otherwise, so AddImage then appends.
        /// </summary>
        private int _fill = int.MaxValue;
        /// <summary>
        /// Keeps an UpdateView run from inside ImageProvider, such as an AddImageScope being
        /// disposed, from asking the provider again.
        /// </summary>
        private bool _providing;

        public LightBox()
        {
            var previous = new Button { Name = "btnPrevious", Text = "<", Width = 30 };
            var next = new Button { Name = "btnNext", Text = ">", Width = 30 };
            _buttons.Controls.AddRange(new Control[] { previous, next, _status, _accept, _handOverQuery, _handOverImage });
            Controls.AddRange(new Control[] { _grid, _scroll, _preview, _buttons });
            // Each raises ControlHovered with the control's Name, such as "btnAccept".
            foreach (var control in new Control[] { _grid, _preview, _status, previous, next, _accept, _handOverQuery, _handOverImage })
                control.MouseEnter += (s, e) => ControlHovered?.Invoke(((Control)s).Name);
            // Toggle false: in multiple mode prev and next move the current image without changing
            // the selection; past either end or onto an unprovided slot they do nothing.
            previous.Click += (s, e) => SelectImage(_current - 1, false);
            next.Click += (s, e) => SelectImage(_current + 1, false);
            _accept.Click += (s, e) => Accept();
            _handOverQuery.Click += (s, e) => QueryHandedOverHandler?.Invoke(false);
            _handOverImage.Click += (s, e) =>
            {
                if (_current >= 0)
                    SingleImageHandedOverHandler?.Invoke(_images[_current]);
            };
            _scroll.Scroll += (s, e) =>
            {
                RowOffset = _scroll.Value;
                UpdateView();
            };
            _grid.MouseWheel += (s, e) =>
            {
                // A positive Delta scrolls one row up and a negative one down, whatever its size;
                // UpdateView clamps the result.
                RowOffset -= Math.Sign(e.Delta);
                UpdateView();
            };
            _grid.Resize += (s, e) => UpdateView();
            _grid.Paint += OnGridPaint;
            _grid.MouseClick += (s, e) => SelectImage(IndexAt(e.Location), true);
            _grid.MouseDoubleClick += (s, e) =>
            {
                // Only checks that a cell was hit; what is accepted comes from the current image
                // and the selection, not from this cell.
                if (IndexAt(e.Location) >= 0)
                    Accept();
            };
            _grid.MouseMove += (s, e) =>
            {
                int index = IndexAt(e.Location);
                // Empty over an unprovided slot, outside the cells or with tooltips off; otherwise
                // the converter's text, or the bare file name if the converter is unset or returns
                // null.
                string tip = DisableTooltips || index < 0 || _images[index] == null
                    ? ""
                    : ImageTooltipConverter?.Invoke(_images[index]) ?? Path.GetFileName(_images[index]);
                if (_toolTip.GetToolTip(_grid) != tip)
                    _toolTip.SetToolTip(_grid, tip);
            };
        }

        public event Action RequestClose;
        public event Action<string> ControlHovered;

        /// <summary>
        /// With neither accept mode set, the accept button stays disabled and Accept does nothing.
        /// </summary>
        public bool AcceptSingleImages { get; set; }
        public bool AcceptMultipleImages { get; set; }
        public bool CloseOnAccept { get; set; }
        public bool DisableTooltips { get; set; }
        public int CountColumns { get; set; } = 4;
        /// <summary>
        /// Thumbnails keep the size in force when first loaded; changing it later resizes the
        /// cells, not cached thumbnails.
        /// </summary>
        public int ImageSize { get; set; } = 100;
        public int RowOffset { get; set; }
        /// <summary>
        /// This and the counts below are rewritten by every UpdateView.
        /// </summary>
        public int CountImages { get; set; }
        public int CountRows { get; set; }
        public int CountRowsCompletelyVisible { get; set; }
        public int CountRowsPartlyVisible { get; set; }
        public int CountSelectedImages { get; set; }
        /// <summary>Shows the images given to ShowImage; null means the control's own preview.</summary>
        public PictureBox ActiveImageControl { get; set; }
        /// <summary>Asked for the images idMin to idMax (inclusive) once they come into view.</summary>
        public Action<int, int> ImageProvider { get; set; }
        public Func<string, string> ImageTooltipConverter { get; set; }
        public SingleImageSelectedHandler OneImageSelectedHandler { get; set; }
        /// <summary>
        /// Takes precedence over ManyImageAcceptedHandler whenever AcceptSingleImages is set and
        /// the current image is selected.
        /// </summary>
        public Action<string> OneImageAcceptedHandler { get; set; }
        /// <summary>
        /// Gets the selected file names in grid order, not click order.
        /// </summary>
        public Action<List<string>> ManyImageAcceptedHandler { get; set; }
        /// <summary>Called with true to ask whether the query can be handed over, with false to hand it over.</summary>
        public Func<bool, bool> QueryHandedOverHandler { get; set; }
        /// <summary>Called with an empty name to ask whether an image can be handed over.</summary>
        public Func<string, bool> SingleImageHandedOverHandler { get; set; }

        public Color BackgroundColor
        {
            get { return _grid.BackColor; }
            set { _grid.BackColor = value; }
        }

        /// <summary>
        /// Appends after any slots already there, unprovided ones included, without checking for
        /// duplicates.
        /// </summary>
        public void AddImages(string[] images)
        {
            _images.AddRange(images);
            UpdateView();
        }

        /// <summary>Shows count images; those not yet given are asked from provider as they come into view.</summary>
        public void DisplayQuery(int count, Action<int, int> provider)
        {
            ImageProvider = provider;
            // Slots are only added, never removed: a count below the list's length changes
            // nothing, and selection and current image are kept.
            while (_images.Count < count)
                _images.Add(null);
            RowOffset = 0;
            UpdateView();
        }

        public void ShowImage(string fileName)
        {
            // The old image is disposed only after the new one is set, also when it belongs to
            // ActiveImageControl; an unreadable file leaves the control empty.
            var target = ActiveImageControl ?? _preview;
            var old = target.Image;
            target.Image = Load(fileName, 0);
            old?.Dispose();
        }

        /// <summary>
        /// Takes the images an ImageProvider call hands in, in order from idMin on; outside such a
        /// call they are added at the end. Disposing it shows them.
        /// </summary>
        public sealed class AddImageScope : IDisposable
        {
            private readonly LightBox _lightBox;

            private AddImageScope(LightBox lightBox)
            {
                _lightBox = lightBox;
            }

            public static AddImageScope ProvideImages(LightBox lightBox)
            {
                return new AddImageScope(lightBox);
            }

            public void AddImage(string fileName)
            {
                // With idMin 8 the first AddImage fills slot 8, the next slot 9; past the end of
                // the list further images are appended.
                if (_lightBox._fill < _lightBox._images.Count)
                    _lightBox._images[_lightBox._fill++] = fileName;
                else
                    _lightBox._images.Add(fileName);
            }

            public void Dispose()
            {
                // During a provider call this redraws without asking the provider again, since
                // _providing is still set.
                _lightBox.UpdateView();
            }
        }

        /// <summary>
        /// With the default ImageSize of 100 a cell is 108 pixels, leaving 4 pixels around the
        /// thumbnail.
        /// </summary>
        private int CellSize => ImageSize + 8;

        private int Columns => Math.Max(1, CountColumns);

        private void UpdateView()
        {
            CountImages = _images.Count;
            CountSelectedImages = _selected.Count;
            // Ceiling division: 10 images in 4 columns give 3 rows.
            CountRows = (CountImages + Columns - 1) / Columns;
            CountRowsCompletelyVisible = _grid.ClientSize.Height / CellSize;
            // 250 pixels with 108-pixel cells give 2 complete and 3 partly visible rows.
            CountRowsPartlyVisible = (_grid.ClientSize.Height + CellSize - 1) / CellSize;
            // Keeps the last row at the bottom: 3 rows with 2 completely visible allow an offset
            // of at most 1; never below 0, also when the list is empty.
            RowOffset = Math.Max(0, Math.Min(RowOffset, CountRows - Math.Max(1, CountRowsCompletelyVisible)));
            _scroll.Maximum = Math.Max(0, CountRows - 1);
            _scroll.LargeChange = Math.Max(1, CountRowsCompletelyVisible);
            _scroll.Value = RowOffset;
            int first = RowOffset * Columns;
            // Inclusive: offset 1, 3 partly visible rows and 4 columns give first 4 and last
            // min(10, 16) - 1 = 9.
            int last = Math.Min(CountImages, (RowOffset + CountRowsPartlyVisible) * Columns) - 1;
            // Asks only when a shown slot is still null, so a filled page isn't asked twice and a
            // slot left empty is asked again on the next update while it is still shown.
            if (!_providing && ImageProvider != null && first <= last && _images.GetRange(first, last - first + 1).Contains(null))
            {
                _providing = true;
                _fill = first;
                try
                {
                    ImageProvider(first, last);
                }
                finally
                {
                    // Reset in finally, so a throwing provider leaves neither the guard set nor
                    // AddImage writing into old slots.
                    _providing = false;
                    _fill = int.MaxValue;
                }
            }
            _accept.Enabled = (AcceptSingleImages || AcceptMultipleImages) && _selected.Count > 0;
            _handOverQuery.Visible = QueryHandedOverHandler != null && QueryHandedOverHandler(true);
            _handOverImage.Visible = SingleImageHandedOverHandler != null && SingleImageHandedOverHandler(string.Empty);
            _status.Text = (_current + 1) + " / " + CountImages + (AcceptMultipleImages ? ", " + CountSelectedImages + " ausgewählt" : "");
            _grid.Invalidate();
        }

        /// <summary>Makes the image current and shows it; with many accepted, toggle adds or removes it from the selection.</summary>
        private void SelectImage(int index, bool toggle)
        {
            // Out-of-range indices and unprovided slots leave selection, current image and view
            // untouched.
            if (index < 0 || index >= _images.Count || _images[index] == null)
                return;
            if (!AcceptMultipleImages)
            {
                _selected.Clear();
                _selected.Add(index);
            }
            else if (toggle && !_selected.Remove(index))
                _selected.Add(index);
            _current = index;
            // Scrolls just enough: row 5 at offset 2 with 2 rows completely visible gives 5 >= 4,
            // so the offset becomes 4 and row 5 is the lower one.
            int row = index / Columns;
            if (row < RowOffset)
                RowOffset = row;
            else if (row >= RowOffset + CountRowsCompletelyVisible)
                RowOffset = row - Math.Max(1, CountRowsCompletelyVisible) + 1;
            OneImageSelectedHandler?.Invoke(_images[index]);
            UpdateView();
        }

        private void Accept()
        {
            // With multiple mode also on, a current image that isn't selected falls through to the
            // many handler.
            if (AcceptSingleImages && _current >= 0 && _selected.Contains(_current))
                OneImageAcceptedHandler?.Invoke(_images[_current]);
            else if (AcceptMultipleImages && _selected.Count > 0)
                ManyImageAcceptedHandler?.Invoke(_selected.OrderBy(i => i).Select(i => _images[i]).ToList());
            else
                return;
            if (CloseOnAccept)
                RequestClose?.Invoke();
        }

        private int IndexAt(Point point)
        {
            // ImageSize 100, point (230, 120), offset 1, 4 columns: column 2, row 2, index 2 * 4 +
            // 2 = 10.
            int column = point.X / CellSize;
            int index = (point.Y / CellSize + RowOffset) * Columns + column;
            // Right of the last column or past the last image gives -1; an unprovided slot still
            // gives its index.
            return column < Columns && index < _images.Count ? index : -1;
        }

        private void OnGridPaint(object sender, PaintEventArgs e)
        {
            int end = Math.Min(_images.Count, (RowOffset + CountRowsPartlyVisible) * Columns);
            for (int i = RowOffset * Columns; i < end; i++)
            {
                var cell = new Rectangle(i % Columns * CellSize, (i / Columns - RowOffset) * CellSize, CellSize, CellSize);
                if (_selected.Contains(i))
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, cell);
                if (i == _current)
                    e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
                cell.Inflate(-4, -4);
                // Centred in the cell minus its 4-pixel margin; with no thumbnail the file name,
                // or an ellipsis for an unprovided slot, is drawn.
                var thumbnail = Thumbnail(_images[i]);
                if (thumbnail != null)
                    e.Graphics.DrawImage(thumbnail, cell.X + (cell.Width - thumbnail.Width) / 2, cell.Y + (cell.Height - thumbnail.Height) / 2, thumbnail.Width, thumbnail.Height);
                else
                    TextRenderer.DrawText(e.Graphics, _images[i] == null ? "…" : Path.GetFileName(_images[i]), Font, cell, ForeColor,
                        TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        private Image Thumbnail(string fileName)
        {
            if (fileName == null)
                return null;
            if (!_thumbnails.TryGetValue(fileName, out var thumbnail))
                _thumbnails[fileName] = thumbnail = Load(fileName, ImageSize);
            return thumbnail;
        }

        /// <summary>Reads the image without keeping the file open, scaled down to fit maxSize (0: full size); null if it can't be read.</summary>
        private static Image Load(string fileName, int maxSize)
        {
            try
            {
                using (var stream = File.OpenRead(fileName))
                using (var image = Image.FromStream(stream))
                {
                    // Only shrinks: 400 x 200 with maxSize 100 gives 0.25 and 100 x 50; a 60 x 40
                    // image keeps its size.
                    float scale = maxSize > 0 ? Math.Min(1f, (float)maxSize / Math.Max(image.Width, image.Height)) : 1f;
                    // Copying into a new Bitmap lets image and stream be disposed, so the file
                    // isn't held open; each side is at least 1 pixel.
                    return new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                }
            }
            catch (Exception e) when (e is IOException || e is ArgumentException || e is UnauthorizedAccessException || e is NotSupportedException)
            {
                return null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null entries are failed loads; ActiveImageControl's image is not disposed here.
                foreach (var thumbnail in _thumbnails.Values)
                    thumbnail?.Dispose();
                _preview.Image?.Dispose();
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
