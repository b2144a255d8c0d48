/*
 * Filters change states down to those whose watched control lies inside a given control.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.states.winforms;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    static class SubControls
    {
        /// <summary>
        /// Walks up the Parent chain: a null parent control matches everything, a control counts as
        /// its own subcontrol, and reaching the top without a match gives false.
        /// </summary>
        public static bool IsSubcontrolOf(this Control childControl, Control parentControl)
        {
            if (parentControl == null || parentControl == childControl)
                return true;

            if (childControl == null)
                return false;

            return IsSubcontrolOf(childControl.Parent, parentControl);
        }

        public static IEnumerable<IWinFormsChangeState> InContextOf(this IEnumerable<IWinFormsChangeState> states, Control parentControl)
        {
            return states.Where(s => s.WatchedControl.IsSubcontrolOf(parentControl));
        }
    }
}
