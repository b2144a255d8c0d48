namespace com.mivenia.framework.common.message
{
    /// <summary>
    /// A Message in the Warning category. A null values array becomes an empty one.
    /// </summary>
    public class WarningMessage : Message
    {
        public WarningMessage(string messageCode)
            : this(messageCode, null){ }
        
        public WarningMessage(string messageCode, params string[] values)
            : base(MessageCategory.Warning, messageCode, values) { }
    }
}
