namespace com.mivenia.framework.gui.dialog.interfaces
{
    /// <summary>
    /// Use this implementation for getting an unique id for a dialog instance,
    /// if the id must not contain more than one instance for each dialog
    /// </summary>
    public interface IInstanceIdGenerator
    {
        /// <summary>
        /// Each call must return an id that has not been handed out before.
        /// </summary>
        string GetNewUniqueInstanceId();
    }
}
