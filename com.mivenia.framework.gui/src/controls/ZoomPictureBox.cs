/*
 * PictureBox that stretches its image to its own bounds and is zoomed and panned by moving and
 * resizing itself inside its parent. Mousewheeling, fed with wheel events by a caller, scales the
 * bounds around the pointer. A left-button drag moves the box, and Resizing fits it to a given
 * client size and centers it. RestrictLeft and RestrictTop keep the box either covering the parent
 * or lying inside it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.controls
{
    public class ZoomPictureBox : PictureBox
    {
        /// <summary>
        /// Each wheel notch scales the size by 1.1 or by 1/1.1.
        /// </summary>
        private const double ZoomStep = 1.1;

        /// <summary>
        /// Upper bound on width times height; a zoom step that would exceed it is ignored.
        /// </summary>
        private const long MaxPixels = 63000000L;

        private Point _mouseDown;

        public ZoomPictureBox()
        {
            SizeMode = PictureBoxSizeMode.StretchImage;
            MouseDown += OnMouseDown;
            MouseMove += OnMouseMove;
        }

        private bool _resizingSuspended = false;
        public void Mousewheeling(MouseEventArgs e)
        {
            // The event position is compared with Left and Right, so its coordinates must be in
            // the parent's client space.
            if (e.X >= Left && e.X <= Right && e.Y >= Top && e.Y <= Bottom)
            {
                // Screen-Point in Image-Point
                Point mp = new Point(e.X - this.Left, e.Y - this.Top);

                // Image-Point in relativen Image-Point umrechnen
                double rxImg = mp.X / (double) Width;
                double ryImg = mp.Y / (double) Height;

                // die neue Width/Height
                double zoom = e.Delta > 0 ? ZoomStep : 1 / ZoomStep;
                int nh = Convert.ToInt32(zoom * Height);
                int nw = Convert.ToInt32(zoom * Width);

                Size cl = this.Parent.ClientSize;
                // A step is applied only if the new size still reaches the parent's size in at
                // least one dimension, so zooming out stops there.
                if (nh >= cl.Height || nw >= cl.Width)
                {
                    // Maximum Pixels prüfen und neue Bounds setzen
                    if (MaxPixels >= Convert.ToInt64(nh) * Convert.ToInt64(nw))
                    {
                        // Left/Top berechnen, so dass mp im ZoomBild zeigt
                        int nl = RestrictLeft(Left + Convert.ToInt32(rxImg*(Width - nw)), nw);
                        int nt = RestrictTop(Top + Convert.ToInt32(ryImg*(Height - nh)), nh);
                        Bounds = new Rectangle(new Point(nl, nt), new Size(nw, nh));
                    }
                }
            }
        }

        public void Resizing(Size clientSize)
        {
            if (!_resizingSuspended)
            {
                // Requires Image to be set; the fit is computed from the image's pixel size, not
                // the current bounds.
                int oldWidth = Image.Width;
                int oldHeight = Image.Height;

                int newWidth = clientSize.Width;
                int newHeight = clientSize.Height;

                double scaleH = ((double)newWidth / (double)oldWidth);
                double scaleV = ((double)newHeight / (double)oldHeight);

                // Example: an 800×600 image in a 400×400 client gives scales 0.5 and about 0.67;
                // the smaller one makes the box 400×300 at Left 0, Top 50.
                var currentScale = scaleH <= scaleV ? scaleH : scaleV;

                Width = (int)(oldWidth * currentScale);
                Height = (int)(oldHeight * currentScale);

                // Zentrieren
                Left = (newWidth - Width) / 2;
                Top = (newHeight - Height) / 2;
            }
        }

        public IDisposable SuspendResize(Func<Size> getClientSize)
        {
            // The Suspension gets a delegate that runs Resizing with the size getClientSize
            // returns at that moment, plus a setter for the flag that makes Resizing do nothing
            // while it is true.
            return new com.mivenia.framework.common.context.Suspension(() => Resizing(getClientSize()),
                (suspended) => _resizingSuspended = suspended);
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                _mouseDown = e.Location;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                Location = new Point(RestrictLeft(Left + e.X - _mouseDown.X, Width), RestrictTop(Top + e.Y - _mouseDown.Y, Height));
        }

        private int RestrictTop(int top, int height)
        {
            // Example: a parent height of 500 and a control height of 800 give the range -300 to
            // 0, so a taller control always covers the parent; a control 300 high gets 0 to 200
            // and stays inside.
            int lowY = Math.Min(0, Parent.ClientSize.Height - height);
            if (top <= lowY)
            {
                return lowY;
            }
            int hiY = Math.Max(0, Parent.ClientSize.Height - height);
            if (top > hiY)
            {
                return hiY;
            }
            return top;
        }

        private int RestrictLeft(int left, int width)
        {
            int lowX = Math.Min(0, Parent.ClientSize.Width - width);
            if (left < lowX)
            {
                return lowX;
            }
            int hiX = Math.Max(0, Parent.ClientSize.Width - width);
            if (left > hiX)
            {
                return hiX;
            }
            return left;
        }
    }
}
