using System;
using com.mivenia.framework.gui.dialog.Interfaces;

namespace com.mivenia.framework.gui.controls
{
    /// <summary>
    /// Implemented by controls whose IControlInfo feeds the info panel; Activating signals a change
    /// of state.
    /// </summary>
    public interface IWatchedControl
    {
        /// <summary>
        /// Returns the associated infos.
        /// </summary>
        IControlInfo ControlInfo
        {
            get;
        }

        /// <summary>
        /// send when the control changes its state
        /// </summary>
        event System.EventHandler<System.EventArgs> Activating;
    }
}
