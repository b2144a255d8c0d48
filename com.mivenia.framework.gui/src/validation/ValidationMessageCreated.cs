namespace com.mivenia.framework.gui.validation{

    /// <summary>
    /// The event handler of the ValidationMessageCreated event.
    /// </summary>
    /// <param name="args">the event arguments</param>
    public delegate void ValidationMessageCreated(ValidateionMessageCreatedEventArgs args);
}
