// Stand-in for Elegant.Ui: popup menus, the application menu and its recent-documents pane, shown as WinForms drop-downs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui
{
    /// <summary>Its items (buttons, drop-downs) are shown as menu entries when the menu opens.</summary>
    public class PopupMenu : Component
    {
        private ContextMenuStrip strip;

        public List<Control> Items { get; } = new List<Control>();

        internal System.Windows.Forms.Control Owner { get; private set; }

        internal void Show(System.Windows.Forms.Control owner, Point location)
        {
            Owner = owner;
            if (strip == null)
            {
                strip = new ContextMenuStrip();
            }
            ToolStripItem[] old = new ToolStripItem[strip.Items.Count];
            strip.Items.CopyTo(old, 0);
            strip.Items.Clear();
            foreach (ToolStripItem item in old)
            {
                if (!(item is ToolStripControlHost))
                {
                    item.Dispose();
                }
            }
            Fill(strip.Items);
            strip.Show(owner, location);
        }

        internal virtual void Fill(ToolStripItemCollection entries)
        {
            foreach (Control item in Items)
            {
                Button button = item as Button;
                ToolStripMenuItem entry = new ToolStripMenuItem(item.Text) { Enabled = button?.CanExecute ?? item.Enabled };
                if (item is DropDown dropDown && dropDown.Popup != null)
                {
                    dropDown.Popup.Fill(entry.DropDownItems);
                }
                if (button != null && (!(button is DropDown) || button is SplitButton))
                {
                    // an entry with a list of its own does not close the menu: it is closed here, so it shows the lists anew when opened again
                    entry.Click += (sender, e) => { Close(entry); button.Execute(); };
                }
                entries.Add(entry);
            }
        }

        /// <summary>Closes the menu the entry stands in, and the menus it was opened from.</summary>
        private static void Close(ToolStripItem entry)
        {
            while (entry.OwnerItem != null)
            {
                entry = entry.OwnerItem;
            }
            (entry.Owner as ToolStripDropDown)?.Close(ToolStripDropDownCloseReason.ItemClicked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                strip?.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The menu of the ribbon's application button: its items (the program's exit among them) and the right pane.</summary>
    public class ApplicationMenu : PopupMenu
    {
        public string ExitButtonText { get; set; }

        public System.Windows.Forms.Control RightPaneControl { get; set; }

        internal override void Fill(ToolStripItemCollection entries)
        {
            base.Fill(entries);
            if (RightPaneControl != null)
            {
                // sized first: the host takes the pane's size when it is made
                RightPaneControl.Size = RightPaneControl.GetPreferredSize(Size.Empty);
                ToolStripControlHost host = new ToolStripControlHost(RightPaneControl);
                // the pane belongs to the window: the host must not dispose it when collected
                GC.SuppressFinalize(host);
                entries.Add(host);
            }
        }
    }

    /// <summary>Lists its items under a caption; a click on an item closes the menu and raises ItemClick.</summary>
    public class RecentDocumentsControl : Control
    {
        public string Caption { get; set; }

        public List<object> Items { get; } = new List<object>();

        public event EventHandler<RecentDocumentsControlItemClickEventArgs> ItemClick;

        private int RowHeight => Font.Height + 6;

        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(Math.Max(Width, 300), RowHeight * (Items.Count + 1));
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // in the menu the pane takes the menu's font: its rows grow with it
            Size = GetPreferredSize(Size.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, Caption, bold, new Rectangle(0, 0, Width, RowHeight), ForeColor, TextFormatFlags.VerticalCenter);
            }
            for (int i = 0; i < Items.Count; i++)
            {
                TextRenderer.DrawText(e.Graphics, Convert.ToString(Items[i]), Font, new Rectangle(8, RowHeight * (i + 1), Width - 8, RowHeight), ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.PathEllipsis);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = e.Y / RowHeight - 1;
            if (index < 0 || index >= Items.Count)
            {
                return;
            }
            (Parent as ToolStripDropDown)?.Close();
            ItemClick?.Invoke(this, new RecentDocumentsControlItemClickEventArgs(Items[index]));
        }
    }

    public class RecentDocumentsControlItemClickEventArgs : EventArgs
    {
        internal RecentDocumentsControlItemClickEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }
}
