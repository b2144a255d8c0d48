using System;

namespace com.mivenia.framework.states{
    /// <summary>
    /// Enabled usually means clean in the change states, but for other states it is the watched
    /// flag itself.
    /// </summary>
    public interface IState{
        event EventHandler StateChanged;
        /// <summary>
        /// Can be null; CustomChangeState defaults it to null.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// An state that doesn't have initial content to compare to is never initialized.
        /// Until the state is initialized it is considered to be in transition.
        /// Attempts to change the content while a state is not initialized will result
        /// in setting the initial content.
        /// </summary>
        bool IsInitialized { get; }
        /// <summary>
        /// The 'reason' an object may have caused a state to change. Often the source of truth for the change.<br/>
        /// Might be null;
        /// </summary>
        Object ChangeReason { get; }
        /// <summary>The state value of this state</summary>
        bool IsEnabled { get; }

        
    }
}
