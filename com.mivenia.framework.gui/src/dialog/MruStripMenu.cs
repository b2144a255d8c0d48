/*
 * Keeps a most-recent-first list of file menu items and writes it to numbered values under the
 * current user after every change. After loading or changing, ShowEntries redraws the menu.
 * LoadFromRegistry reads the stored values back, dropping unusable paths and any beyond the limit.
 * MakeMostRecent, Remove and the MaxEntries setter all write the list out again. Clicking an entry
 * passes its position and filename to the callback given at construction. MruStripMenuInline shows
 * the entries under two given menu items, one for local files and one for network paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.dialog.interfaces;

namespace com.mivenia.framework.gui.dialog
{
    /// <summary>
    /// Liste der zuletzt benutzten Dateien als Menüeinträge; die Einträge werden unter
    /// HKEY_CURRENT_USER als File1, File2 … gehalten (neueste zuerst).
    /// </summary>
    public class MruStripMenu : IRecentItems
    {
        /// <summary>
        /// number is the entry's zero-based position in the list at the time of the click.
        /// </summary>
        public delegate void ClickedHandler(int number, string filename);

        /// <summary>
        /// Ein Eintrag der Liste; sein Text ist der Dateiname.
        /// </summary>
        public class MruMenuItem : ToolStripMenuItem
        {
            public MruMenuItem(string filename, EventHandler onClick) : base(filename, null, onClick)
            {
                Filename = filename;
            }

            public string Filename { get; }
        }

        private const string RegistryKey = @"Software\mivenia\Family\RecentFiles";
        private const string ValuePrefix = "File";

        protected readonly List<MruMenuItem> Entries = new List<MruMenuItem>();
        private readonly ClickedHandler _clicked;
        /// <summary>
        /// A value of -1 means the list has no limit.
        /// </summary>
        private int _maxEntries;

        public MruStripMenu(ClickedHandler clicked, int maxEntries)
        {
            _clicked = clicked;
            _maxEntries = maxEntries;
        }

        public int MaxEntries
        {
            get { return _maxEntries; }
            set
            {
                // -1 hebt die Grenze auf, wie in NavigationHistory
                _maxEntries = Math.Max(-1, value);
                // Trims the oldest entries from the end. For example, a limit of 3 with 5 entries
                // removes indices 4 and then 3.
                while (_maxEntries > -1 && Entries.Count > _maxEntries)
                {
                    Entries.RemoveAt(Entries.Count - 1);
                }
                // Runs even when nothing was trimmed, so every assignment rewrites the stored
                // values and redraws the menu.
                Changed();
            }
        }

        public string MostRecent => Entries.Count > 0 ? Entries[0].Filename : null;

        public object[] GetMenuItems()
        {
            return Entries.Cast<object>().ToArray();
        }

        public void MakeMostRecent(string item)
        {
            if (!ItemSuitable(item))
            {
                return;
            }
            // Any copy of the path is removed case-insensitively, so re-adding a path that differs
            // only in case moves it to the front with its new spelling.
            Entries.RemoveAll(e => string.Equals(e.Filename, item, StringComparison.OrdinalIgnoreCase));
            Entries.Insert(0, new MruMenuItem(item, OnItemClick));
            // Reassigning the current limit trims the tail, writes the values and redraws, so no
            // separate Changed call is needed here.
            MaxEntries = _maxEntries;
        }

        public void Remove(string item)
        {
            Entries.RemoveAll(e => string.Equals(e.Filename, item, StringComparison.OrdinalIgnoreCase));
            Changed();
        }

        public int IndexOfItem(string item)
        {
            return Entries.FindIndex(e => string.Equals(e.Filename, item, StringComparison.OrdinalIgnoreCase));
        }

        public void LoadFromRegistry()
        {
            Entries.Clear();
            // Unsuitable values are filtered out before Take, so they do not count toward the
            // limit. Loading only redraws the menu and writes nothing back.
            foreach (string file in RegistryAccessor.HKCUReadNumberedValues(RegistryKey, ValuePrefix).Where(ItemSuitable).Take(_maxEntries))
            {
                Entries.Add(new MruMenuItem(file, OnItemClick));
            }
            ShowEntries();
        }

        public bool ItemSuitable(string item)
        {
            // Rejects null, empty strings and strings containing characters from
            // Path.GetInvalidPathChars; it does not check that the file exists.
            return !string.IsNullOrEmpty(item) && item.IndexOfAny(Path.GetInvalidPathChars()) < 0;
        }

        private void OnItemClick(object sender, EventArgs e)
        {
            MruMenuItem item = (MruMenuItem)sender;
            // The index is looked up by filename at click time, so it reflects the current order
            // rather than the order when the item was created.
            _clicked?.Invoke(IndexOfItem(item.Filename), item.Filename);
        }

        /// <summary>
        /// Schreibt die Liste zurück und zeigt sie neu an.
        /// </summary>
        private void Changed()
        {
            RegistryAccessor.HKCUCreateKey(RegistryKey);
            RegistryAccessor.HKCUDeleteNumberedValues(RegistryKey, ValuePrefix, Math.Max(_maxEntries, Entries.Count) + 1);
            for (int i = 0; i < Entries.Count; i++)
            {
                // Numbering is one-based: index 0 is written as File1, index 1 as File2, and so
                // on.
                RegistryAccessor.HKCUWrite(RegistryKey, ValuePrefix + (i + 1), Entries[i].Filename);
            }
            ShowEntries();
        }

        protected virtual void ShowEntries()
        {
        }
    }

    /// <summary>
    /// Zeigt die Einträge als Untermenü zweier Menüeinträge: Dateien auf einem lokalen Laufwerk
    /// unter dem ersten, Netzwerkpfade unter dem zweiten.
    /// </summary>
    public class MruStripMenuInline : MruStripMenu
    {
        private readonly ToolStripMenuItem _localMenu;
        private readonly ToolStripMenuItem _onlineMenu;
        private readonly string _imageKey;

        public MruStripMenuInline(ToolStripMenuItem localMenu, ToolStripMenuItem onlineMenu, ClickedHandler clicked, string imageKey, int maxEntries)
            : base(clicked, maxEntries)
        {
            _localMenu = localMenu;
            _onlineMenu = onlineMenu;
            _imageKey = imageKey;
        }

        protected override void ShowEntries()
        {
            _localMenu.DropDownItems.Clear();
            _onlineMenu.DropDownItems.Clear();
            foreach (MruMenuItem item in Entries)
            {
                // Every entry shows the same image.
                item.ImageKey = _imageKey;
                // Paths starting with two backslashes (UNC) and anything containing "://" count as
                // network paths. For example, \\srv\a.txt goes to the network menu, and C:\a.txt
                // goes to the local menu.
                bool online = item.Filename.StartsWith(@"\\") || item.Filename.Contains("://");
                (online ? _onlineMenu : _localMenu).DropDownItems.Add(item);
            }
            // An empty local menu stays visible but disabled, while an empty network menu is
            // hidden entirely.
            _localMenu.Enabled = _localMenu.DropDownItems.Count > 0;
            _onlineMenu.Visible = _onlineMenu.DropDownItems.Count > 0;
        }
    }
}
