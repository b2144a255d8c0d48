/*
 * Extension that stores help text for a grid column in its Tag as a ControlInfo, replacing any
 * earlier Tag, and returns the column so calls can be chained.
 */
using System.Windows.Forms;
using com.mivenia.framework.gui.dialog.bausteine;

namespace com.mivenia.framework.gui.controls.helper
{
    public static class DataGridViewColumnHelper
    {
        public static DataGridViewColumn HelpText(this DataGridViewColumn column, string helpText)
        {
            column.Tag = new ControlInfo(helpText);
            return column;
        }
    }
}
