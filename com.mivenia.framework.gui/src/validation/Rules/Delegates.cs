namespace com.mivenia.framework.gui.validation.Rules{
    /// <summary>
    /// delegate to get the current property value from property object
    /// </summary>
    /// <returns>the current value</returns>
    public delegate object GetPropertyValueDelegate();

    /// <summary>
    /// delegate for a validation method
    /// </summary>
    /// <returns>the validation result, that contains
    /// the hrules and the IManageable objects
    /// </returns>
    public delegate ValidationMethodResult ValidationMethodDelegate();
}
