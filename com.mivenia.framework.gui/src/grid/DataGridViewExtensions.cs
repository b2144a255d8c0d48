using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.grid
{
    /// <summary>
    /// Die gebundenen Objekte aller, der ausgewählten bzw. der nicht ausgewählten Zeilen, in Zeilenfolge.
    /// </summary>
    public static class DataGridViewExtensions
    {
        public static IEnumerable<object> AllItems(this DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem);
        }

        public static IEnumerable<object> SelectedItems(this DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => r.Selected).Select(r => r.DataBoundItem);
        }

        public static IEnumerable<object> UnSelectedItems(this DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.Selected).Select(r => r.DataBoundItem);
        }

        /// <summary>
        /// Flips the check box of the clicked row when the click hit the given column; true if it did.
        /// </summary>
        public static bool ToggleCheckCell(this DataGridView grid, DataGridViewCellEventArgs e, int columnIndex)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != columnIndex || !(grid.Rows[e.RowIndex].Cells[columnIndex] is DataGridViewCheckBoxCell cell))
                return false;
            cell.Value = !(cell.Value as bool? ?? false);
            return true;
        }
    }
}
