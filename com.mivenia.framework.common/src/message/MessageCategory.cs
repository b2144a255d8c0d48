namespace com.mivenia.framework.common.message
{
    /// <summary>
    /// The MessageCategory defines the type of the message.
    /// </summary>
    public enum MessageCategory
    {
        /// <summary>
        /// None is the default value, so an unset category reads as None.
        /// </summary>
        None,
        Info,
        Warning,
        Error
    }
}
