/*
 * Shows and hides the pages of a TabControl by voting, through one shared instance whose setter
 * callback is passed to the ControlState base. VoteTab snapshots a control's pages the first time
 * one of its attached pages is voted on, marks them all visible, and then hands the vote to the
 * base. When the setter flips a page's state, the control's pages are cleared and rebuilt from the
 * snapshot, so the pages left visible keep their original order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.dialog
{
    public class TabControlState : ControlState
    {
        private readonly IDictionary<string, IList<TabPage>> _allTabPages =
            new Dictionary<string, IList<TabPage>>();

        private readonly IDictionary<string, TabControl> _allTabControls = new Dictionary<string, TabControl>();

        private readonly IDictionary<string, IDictionary<string, bool>> _tabStates =
            new Dictionary<string, IDictionary<string, bool>>();

        private static readonly TabControlState TheVisibility = new TabControlState();

        internal TabControlState() : base(ctrl => true, SetVisible)
        {
        }

        public static TabControlState TabVisibility => TheVisibility;

        public IEnumerable<Control> AllPagesOf(TabControl tabControl)
        {
            string name = NameOf(tabControl);
            // Once a snapshot exists, it also lists hidden pages, which are no longer in TabPages.
            if (_allTabPages.TryGetValue(name, out var allPages)) return allPages.Cast<Control>();

            return tabControl.TabPages.Cast<Control>();
        }

        public void VoteTab(string by, string parentName, TabPage tabPage, bool upVote)
        {
            // SetVisible reads these maps by NameOf of the parent control, so parentName needs to
            // equal that name.
            if (tabPage.Parent is TabControl tabControl && !_allTabPages.ContainsKey(parentName))
            {
                _allTabControls[parentName] = tabControl;
                var allTabPages = tabControl.TabPages.Cast<TabPage>().ToList();
                _allTabPages[parentName] = allTabPages;
                var tabStates = new Dictionary<string, bool>();
                foreach (var page in allTabPages) tabStates.Add(page.Name, true);

                _tabStates[parentName] = tabStates;
            }

            Vote(by, tabPage, upVote);
        }

        private static void SetVisible(Control ctrl, bool val)
        {
            if (!(ctrl is TabPage tabPage)) return;

            var parentTabControl = TheVisibility.ParentOf(tabPage);
            if (parentTabControl == null) return;

            var name = NameOf(parentTabControl);
            // Returning on an unchanged state avoids clearing and re-adding every page for
            // nothing.
            if (TheVisibility._tabStates[name][tabPage.Name] == val) return;

            TheVisibility._tabStates[name][tabPage.Name] = val;
            parentTabControl.TabPages.Clear();
            foreach (var page in TheVisibility._allTabPages[name])
                if (TheVisibility._tabStates[name][page.Name])
                    parentTabControl.TabPages.Add(page);
        }

        private TabControl ParentOf(TabPage tabPage)
        {
            // A hidden page has been removed from TabPages, so its control is found by searching
            // the snapshots instead.
            if (tabPage.Parent is TabControl) return tabPage.Parent as TabControl;

            foreach (var pages in _allTabPages)
                foreach (var page in pages.Value)
                    if (page == tabPage)
                        return TheVisibility._allTabControls[pages.Key];

            return null;
        }
    }
}
