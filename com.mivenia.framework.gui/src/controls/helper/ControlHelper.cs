using System.Windows.Forms;
using com.mivenia.framework.gui.dialog.bausteine;

namespace com.mivenia.framework.gui.controls.helper
{
    public static class ControlHelper
    {
        public static Control HelpText(this Control control, string helpText)
        {
            // An applicationTipp of 0 is passed when none is given.
            return HelpText(control, helpText, 0);
        }

        public static Control HelpText(this Control control, string helpText, int applicationTipp)
        {
            // Replaces any existing Tag on the control.
            control.Tag = new ControlInfo(control, helpText, applicationTipp);
            return control;
        }

        /// <summary>
        /// Returns the first non-empty binding field, or an empty string for a null control or one
        /// without such a binding.
        /// </summary>
        public static string BindingField(this Control control)
        {
            if (control == null)
                return string.Empty;
            foreach (Binding binding in control.DataBindings)
            {
                string result = binding.BindingMemberInfo.BindingField;
                if (!string.IsNullOrEmpty(result))
                    return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// The bound item of the row under the mouse pointer, or null off the rows; a column index
        /// of 0 or more also needs the pointer over that column.
        /// </summary>
        public static object HoveredItem(this DataGridView grid, int columnIndex = -1)
        {
            System.Drawing.Point point = grid.PointToClient(Cursor.Position);
            DataGridView.HitTestInfo hit = grid.HitTest(point.X, point.Y);
            if (hit.RowIndex < 0 || (columnIndex >= 0 && hit.ColumnIndex != columnIndex))
                return null;
            return grid.Rows[hit.RowIndex].DataBoundItem;
        }
    }
}
