/*
 * Custom-painted WinForms control that draws a bitmap scaled by a zoom factor and shifted by two
 * scroll bars. Changes to the image, zoom, canvas size or control size go through ShowScrollbars,
 * which sizes the visible area, shows or hides each bar and resets their ranges, followed by
 * Invalidate. OnPaint then turns the scroll values back into source pixels and draws that region
 * centered in the visible area. The mouse wheel either zooms or scrolls vertically; with
 * AutoToggleMouseWheeFunction set, calling Zoom switches the wheel to zooming and dragging a
 * scroll bar switches it back to scrolling.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.controls
{
    /// <summary>
    /// Winform Control stellt Panel bereit und zeichnet auf Grundlage dargestelltem Bild auf dessen eigene Oberfläche ein ausschnittsweise gescrolltes und auf Wunsch gezoomtes Bild
    /// </summary>
    public partial class XImagePanel : UserControl
    {
        /// <summary>
        /// The area left for the image after subtracting visible bars; ShowScrollbars computes it,
        /// and OnPaint and CalculateScrollbarValues read it.
        /// </summary>
        private int _viewRectWidth;
        private int _viewRectHeight;
        private float _zoomFactor = 1;
        private Bitmap _image;
        /// <summary>
        /// True only for bitmaps created by LoadImage; only those are disposed when the image is
        /// replaced.
        /// </summary>
        private bool _ownsImage;
        /// <summary>
        /// Matters only while no image is set, since ShowScrollbars overwrites it with the image
        /// size.
        /// </summary>
        private Size _canvasSize = new Size(60, 40);
        private bool _autoFocus;

        /// <summary>
        /// Konstruktor, der Hoch-Qualitäts-Presets setzt
        /// </summary>
        public XImagePanel()
        {
            InterpolationMode = InterpolationMode.HighQualityBilinear;
            InitializeComponent();
            AutoToggleMouseWheeFunction = true;
            // Removing before adding keeps the handler attached at most once; AutoFocus uses the
            // same pattern.
            MouseEnter -= XImagePanelMouseEnter;
            MouseEnter += XImagePanelMouseEnter;
            MouseWheel += MouseWheelHandler;
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer makes the control paint itself
            // in OnPaint without flicker, and ResizeRedraw repaints it completely on every resize.
            SetStyle(ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, true);
        }

        private void XImagePanelMouseEnter(object sender, EventArgs e)
        {
            Focus();
        }

        /// <summary>
        /// AutoFocus bestimmt, ob das Control nach dem Mouse Enter Signal fokussiert wird
        /// </summary>
        public bool AutoFocus
        {
            get => _autoFocus;
            set
            {
                if (value)
                {
                    _autoFocus = true;
                    MouseEnter -= XImagePanelMouseEnter;
                    MouseEnter += XImagePanelMouseEnter;
                }
                else
                {
                    _autoFocus = false;
                    MouseEnter -= XImagePanelMouseEnter;
                }
            }
        }

        /// <summary>
        /// Zoomfaktor (1 == 100%)
        /// </summary>
        public float ZoomFactor
        {
            get => _zoomFactor;
            set
            {
                // Clamped so the zoom never reaches zero or below; OnPaint divides by it.
                if (value < 0.001)
                    value = 0.001f;
                _zoomFactor = value;
                ShowScrollbars();
                Invalidate();
            }
        }

        /// <summary>
        /// Zeichenebene des Controls
        /// </summary>
        public Size CanvasSize
        {
            set
            {
                _canvasSize = value;
                ShowScrollbars();
                Invalidate();
            }
            get => _canvasSize;
        }

        /// <summary>
        /// Bild, das auf der Zeichenebene angezeigt wird (gezoomt, gescrollt)
        /// </summary>
        public Bitmap Image
        {
            get => _image;
            set

            {
                // Only an owned bitmap that is being replaced by a different object is disposed,
                // so assigning the same bitmap again keeps it alive.
                if (_ownsImage && _image != null && _image != value)
                    _image.Dispose();
                // A bitmap assigned from outside stays the caller's, so ownership is cleared here;
                // LoadImage sets it again after this setter has run.
                _ownsImage = false;
                _image = value;
                // Writes the field directly so that the ShowScrollbars call below already uses the
                // reset zoom.
                if (!KeepZoomOnLoadImage)
                    _zoomFactor = 1.0f;
                ShowScrollbars();
                Invalidate();
            }
        }

        /// <summary>
        /// Interpolationsmode der Bildanzeige
        /// </summary>
        public InterpolationMode InterpolationMode { set; get; }

        /// <summary>
        /// Schaltet die Nutzung des Mouse-Wheel-Events in unterschiedliche Funktionen
        /// </summary>
        public bool UseMouseWheelForZoom { set; get; }

        /// <summary>
        /// MouseWheel-Event wird nur dann für Zoom verwendet, wenn ein Zoomvorgang aktiv ist
        /// </summary>
        public bool AutoToggleMouseWheeFunction { get; set; }

        /// <summary>
        /// Defaultmässig wird der Zoomfactor zurückgesetzt, wenn
        /// ein neues Bild geladen wurde.
        /// </summary>
        public bool KeepZoomOnLoadImage { set; get; }

        /// <summary>
        /// Image laden und darstellen.
        /// </summary>
        /// <param name="path">Fullpath zum Image</param>
        /// <remarks>Will man den Zoom bewahren, muss KeepZoomOnLoadImage auf true gesetzt werden</remarks>
        public void LoadImage(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new Exception("No Image file");
            if (!File.Exists(path))
                throw new Exception("Image file not found: " + path);
            Image = new Bitmap(path);
            // Must come after the Image assignment, because the setter sets _ownsImage to false.
            _ownsImage = true;
        }

        /// <summary>
        /// Zoom IN
        /// </summary>
        public void ZoomIn()
        {
            Zoom(10);
        }

        /// <summary>
        /// Zoom OUT
        /// </summary>
        public void ZoomOut()
        {
            Zoom(-10);
        }

        /// <summary>
        /// Original
        /// </summary>
        public void ZoomOrig()
        {
            Zoom(0);
        }

        /// <summary>
        /// Zoom mit Zoomfactor
        /// </summary>
        public void Zoom(int percentFactor)
        {
            if (percentFactor < -100 || percentFactor > 100)
                throw new Exception("ZoomIn allows percent factors [-100 ... 100] only!");
            // Calling Zoom puts the wheel into zoom mode; OnScrolled switches it back.
            if (AutoToggleMouseWheeFunction)
                UseMouseWheelForZoom = true;
            if (percentFactor == 0)
            {
                ZoomFactor = 1.0f;
            }
            else
            {
                // Zoom(10) multiplies the zoom by 1.1 and Zoom(-10) by 0.9, while Zoom(100) gives
                // 1.01 and Zoom(-100) 0.99, so larger magnitudes give smaller steps. Going through
                // the property applies the clamp and ShowScrollbars.
                float factor = 1 + 1.0f / percentFactor;
                ZoomFactor *= factor;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowScrollbars();
        }

        #region Region clipping with scrollbars

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ShowScrollbars();
        }

        /// <summary>
        /// Zeichne die aktuelle Bitmap
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_image != null)
            {
                Rectangle sourceRect;
                // Scroll values are in zoomed pixels, and dividing by the zoom gives the source
                // pixel offset; a value of 300 at zoom 2 starts the source at 150.
                var srcScroll = new Point((int)(_hScrollBar.Value / _zoomFactor), (int)(_vScrollBar.Value / _zoomFactor));

                // If the zoomed canvas fits both ways, the whole canvas is the source. If only the
                // width fits, the full width is taken with as many rows as the view holds.
                // Otherwise as much of both dimensions as the view holds is taken.
                if (_canvasSize.Width * _zoomFactor < _viewRectWidth)
                    if (_canvasSize.Height * _zoomFactor < _viewRectHeight)
                        sourceRect = new Rectangle(srcScroll.X, srcScroll.Y, _canvasSize.Width, _canvasSize.Height);
                    else
                        sourceRect = new Rectangle(srcScroll,
                            new Size(_canvasSize.Width, (int)(_viewRectHeight / _zoomFactor)));
                else
                    sourceRect = new Rectangle(srcScroll,
                        new Size((int)(_viewRectWidth / _zoomFactor), (int)(_viewRectHeight / _zoomFactor)));

                // The destination is centered on the origin, and the matrix scales it and then
                // moves it to the middle of the view. For example, a 100×80 source at zoom 2 in a
                // 400×300 view becomes 200×160 shifted by 200,150, so it lands at 100,70.
                var destRect = new Rectangle(
                    -sourceRect.Width / 2,
                    -sourceRect.Height / 2,
                    sourceRect.Width,
                    sourceRect.Height);

                var matrix = new Matrix();
                matrix.Scale(_zoomFactor, _zoomFactor);
                matrix.Translate(_viewRectWidth / 2f, _viewRectHeight / 2f, MatrixOrder.Append);

                var gfx = e.Graphics;
                gfx.InterpolationMode = InterpolationMode;
                gfx.Transform = matrix;
                gfx.DrawImage(_image, destRect, sourceRect, GraphicsUnit.Pixel);
            }
        }

        #endregion

        #region MouseWheel

        private void MouseWheelHandler(object sender, MouseEventArgs e)
        {
            // Zooms when the wheel is in zoom mode or when there is no vertical bar to scroll.
            if (UseMouseWheelForZoom || !_vScrollBar.Visible)
            {
                ZoomFactor = ZoomFactor * (e.Delta > 0 ? 1.1f : 0.9f);
            }
            else
            {
                if (e.Delta < 0)
                {
                    // Clamped to Minimum and to Maximum - LargeChange + 1, the highest value a user
                    // can scroll to, so the view stops at the image's end.
                    if (_vScrollBar.Value + _vScrollBar.LargeChange < _vScrollBar.Maximum - _vScrollBar.LargeChange + 1)
                        _vScrollBar.Value += _vScrollBar.LargeChange;
                    else
                        _vScrollBar.Value = _vScrollBar.Maximum - _vScrollBar.LargeChange + 1;
                }
                else
                {
                    // Wheel up steps back by LargeChange and stops at Minimum.
                    if (_vScrollBar.Value - _vScrollBar.LargeChange > _vScrollBar.Minimum)
                        _vScrollBar.Value -= _vScrollBar.LargeChange;
                    else
                        _vScrollBar.Value = _vScrollBar.Minimum;
                }

                // Setting Value from code does not raise the Scroll event, so OnScrolled is not
                // reached; the repaint is requested here and the wheel mode stays as it was.
                Invalidate();
            }
        }

        #endregion

        #region Scroll

        /// <summary>
        /// Scrollbars anzeigen
        /// </summary>
        private void ShowScrollbars()
        {
            // Starts from the full control size, then subtracts the thickness of each bar that
            // will be shown.
            _viewRectWidth = Width;
            _viewRectHeight = Height;

            if (_image != null)
                _canvasSize = _image.Size;
            // set bars visibility
            if (_canvasSize.Width * _zoomFactor - _viewRectWidth >= 1.0f)
            {
                _hScrollBar.Visible = true;
                _viewRectHeight = Height - _hScrollBar.Height;
            }
            else
            {
                _hScrollBar.Visible = false;
                _viewRectHeight = Height;
            }

            if (_canvasSize.Height * _zoomFactor - _viewRectHeight >= 1.0f)
            {
                _vScrollBar.Visible = true;
                _viewRectWidth = Width - _vScrollBar.Width;
            }
            else
            {
                _vScrollBar.Visible = false;
                _viewRectWidth = Width;
            }

            // The bars sit along the bottom and right edges, each as long as the view in its
            // direction.
            _hScrollBar.Location = new Point(0, Height - _hScrollBar.Height);
            _hScrollBar.Width = _viewRectWidth;

            _vScrollBar.Location = new Point(Width - _vScrollBar.Width, 0);
            _vScrollBar.Height = _viewRectHeight;

            // Without an image, both bars are hidden no matter what was computed above.
            if (_image == null)
            {
                _hScrollBar.Visible = false;
                _vScrollBar.Visible = false;
            }
            else
                CalculateScrollbarValues();
        }

        private void CalculateScrollbarValues()
        {
            _hScrollBar.Minimum = 0;
            // Value is reset to 0 on every call, so each resize, zoom or new image scrolls back to
            // the top-left.
            _hScrollBar.Value = 0;
            // Example: an image 1000 wide at zoom 1 in a view 600 wide with a 17-pixel vertical
            // bar gives Maximum 400, then 417, LargeChange 208, SmallChange 41 and finally Maximum
            // 625. The highest value a user can reach is 625 - 208 + 1 = 418.
            if (_canvasSize.Width * _zoomFactor - _viewRectWidth > 1)
                _hScrollBar.Maximum = (int)(_canvasSize.Width * _zoomFactor) - _viewRectWidth;
            else
                _hScrollBar.Visible = false;

            if (_vScrollBar.Visible)
                _hScrollBar.Maximum += _vScrollBar.Width;
            _hScrollBar.LargeChange = _hScrollBar.Maximum / 2;
            _hScrollBar.SmallChange = _hScrollBar.Maximum / 10;
            _hScrollBar.Maximum += _hScrollBar.LargeChange;

            _vScrollBar.Minimum = 0;
            _vScrollBar.Value = 0;
            // The same rule applies vertically, with the horizontal bar's height added when that
            // bar is visible.
            if (_canvasSize.Height * _zoomFactor - _viewRectHeight > 1)
                _vScrollBar.Maximum = (int)((_canvasSize.Height * _zoomFactor) - _viewRectHeight);
            else
                _vScrollBar.Visible = false;

            if (_hScrollBar.Visible)
                _vScrollBar.Maximum += _hScrollBar.Height;

            _vScrollBar.LargeChange = _vScrollBar.Maximum / 2;
            _vScrollBar.SmallChange = _vScrollBar.Maximum / 10;
            _vScrollBar.Maximum += _vScrollBar.LargeChange;
        }

        private void OnScrolled(object sender, ScrollEventArgs e)
        {
            // Scrolling with a bar puts the wheel back into scrolling mode.
            if (AutoToggleMouseWheeFunction)
                UseMouseWheelForZoom = false;
            Invalidate();
        }

        #endregion
    }
}
