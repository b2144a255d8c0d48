namespace com.mivenia.framework.states{
    /// <summary>
    /// A callback receiving the enabled flag on each change.
    /// </summary>
    public interface IStateChangeSink{
        /// <summary>
        /// Called on state change. Pretty simple
        /// </summary>
        void NotifyState(bool enabled);
    }
}
