using System.Windows.Forms;

namespace com.mivenia.framework.gui.controls
{
    /// <summary>
    /// The ToolTip of this Control is displayed if it contacts
    /// this Control.
    /// </summary>
    public interface ITooltipControl
    {
        /// <summary>
        /// The ToolTip contain this control.
        /// </summary>
        Control TooltipControl
        {
            // This returns the control that carries the ToolTip, which need not be the
            // implementing control.
            get;
        }
    }
}
