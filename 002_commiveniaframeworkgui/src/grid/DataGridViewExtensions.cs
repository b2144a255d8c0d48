using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.grid
{
    /// <summary>
    /// Die gebundenen Objekte der ausgewählten bzw. nicht ausgewählten Zeilen, in Zeilenfolge.
    /// </summary>
    public static class DataGridViewExtensions
    {
        public static IEnumerable<object> SelectedItems(this DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => r.Selected).Select(r => r.DataBoundItem);
        }

        public static IEnumerable<object> UnSelectedItems(this DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.Selected).Select(r => r.DataBoundItem);
        }
    }
}
