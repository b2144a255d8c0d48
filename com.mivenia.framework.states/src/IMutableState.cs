namespace com.mivenia.framework.states{
    /// <summary>
    /// Lets callers drive the flag directly instead of deriving it from a control.
    /// </summary>
    public interface IMutableState : IState{
        /// <summary>
        /// Allows you to manually change the 'enabled' flag
        /// </summary>
        void SetEnabled(bool enabled);

        /// <summary>
        /// Allows you to manually change the 'enabled' flag and set the 'reason'
        /// </summary>
        void SetEnabled(bool enabled, object reason);

        /// <summary>
        /// Resets a mutable state back to it's original state 
        /// </summary>
        void Reset();
    }
}
