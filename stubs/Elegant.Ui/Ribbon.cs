// Stand-in for Elegant.Ui: a ribbon with a row of tab captions over the current tab page, its groups and their buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Elegant.Ui
{
    /// <summary>
    /// Tab pages are added to Controls. The caption row shows the application button (when an
    /// ApplicationButtonPopup is set) and one caption per tab page; a click on a caption makes that
    /// page current.
    /// </summary>
    public class Ribbon : Control
    {
        private const int HeaderHeight = 24;
        private const int AppButtonWidth = 48;

        private RibbonTabPage current;
        private PopupMenu applicationButtonPopup;

        public PopupMenu ApplicationButtonPopup
        {
            get { return applicationButtonPopup; }
            set
            {
                applicationButtonPopup = value;
                Invalidate();
            }
        }

        public IEnumerable<RibbonTabPage> TabPages => Controls.OfType<RibbonTabPage>();

        public RibbonTabPage CurrentTabPage
        {
            get { return current; }
            set
            {
                current = value;
                foreach (RibbonTabPage page in TabPages)
                {
                    page.Visible = page == value;
                }
                Invalidate();
            }
        }

        protected override Size DefaultSize => new Size(600, 116);

        private IEnumerable<(RibbonTabPage Page, Rectangle Box)> Captions()
        {
            int x = applicationButtonPopup != null ? AppButtonWidth : 0;
            foreach (RibbonTabPage page in TabPages)
            {
                int width = TextRenderer.MeasureText(page.Text, Font).Width + 16;
                yield return (page, new Rectangle(x, 0, width, HeaderHeight));
                x += width;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RibbonTabPage page)
            {
                if (current == null)
                {
                    current = page;
                }
                else
                {
                    page.Visible = false;
                }
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control == current)
            {
                CurrentTabPage = TabPages.FirstOrDefault();
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            foreach (RibbonTabPage page in TabPages)
            {
                page.SetBounds(0, HeaderHeight + 1, Width, Math.Max(0, Height - HeaderHeight - 1));
            }
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left || e.Y >= HeaderHeight)
            {
                return;
            }
            if (applicationButtonPopup != null && e.X < AppButtonWidth)
            {
                applicationButtonPopup.Show(this, new Point(0, HeaderHeight));
                return;
            }
            foreach (var (page, box) in Captions())
            {
                if (box.Contains(e.Location) && page.Enabled)
                {
                    CurrentTabPage = page;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (applicationButtonPopup != null)
            {
                Rectangle box = new Rectangle(0, 0, AppButtonWidth, HeaderHeight);
                e.Graphics.FillRectangle(SystemBrushes.Highlight, box);
                TextRenderer.DrawText(e.Graphics, Text, Font, box, SystemColors.HighlightText);
            }
            foreach (var (page, box) in Captions())
            {
                if (page == current)
                {
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, box.X, box.Y + 2, box.Width - 1, box.Height - 2);
                }
                TextRenderer.DrawText(e.Graphics, page.Text, Font, box, page.Enabled ? ForeColor : SystemColors.GrayText);
            }
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, HeaderHeight, Width, HeaderHeight);
        }
    }

    /// <summary>Lays its groups out side by side, each as wide as it needs.</summary>
    public class RibbonTabPage : Control
    {
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Parent?.Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            int x = 2;
            foreach (System.Windows.Forms.Control child in Controls)
            {
                if (child.Visible)
                {
                    int width = child.GetPreferredSize(new Size(0, Height)).Width;
                    child.SetBounds(x, 0, width, Height);
                    x += width + 2;
                }
            }
        }
    }

    /// <summary>Stacks its controls in columns above its caption.</summary>
    public class RibbonGroup : Control
    {
        private const int CaptionHeight = 18;
        private const int Gap = 3;

        protected override Size DefaultSize => new Size(100, 91);

        public override Size GetPreferredSize(Size proposedSize)
        {
            int height = proposedSize.Height > 0 ? proposedSize.Height : Height;
            return new Size(Arrange(height, false), height);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            Arrange(Height, true);
        }

        /// <summary>Places (or only measures) the visible controls top down, column by column, and returns the width needed.</summary>
        private int Arrange(int height, bool place)
        {
            int x = Gap, y = Gap, column = 0;
            foreach (System.Windows.Forms.Control child in Controls)
            {
                if (!child.Visible)
                {
                    continue;
                }
                Size size = child.GetPreferredSize(Size.Empty);
                if (y > Gap && y + size.Height > height - CaptionHeight)
                {
                    x += column + Gap;
                    y = Gap;
                    column = 0;
                }
                if (place)
                {
                    child.SetBounds(x, y, size.Width, size.Height);
                }
                y += size.Height;
                column = Math.Max(column, size.Width);
            }
            return Math.Max(x + column + Gap, TextRenderer.MeasureText(Text, Font).Width + 2 * Gap);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawLine(SystemPens.ControlDark, Width - 1, Gap, Width - 1, Height - Gap);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(0, Height - CaptionHeight, Width, CaptionHeight), SystemColors.GrayText);
        }
    }
}
