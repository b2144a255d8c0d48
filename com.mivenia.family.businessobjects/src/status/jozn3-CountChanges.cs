namespace com.mivenia.family.businessobjects.status
{
    /// <summary>
    /// this delegate will be fired anytime when the numbers of...
    /// <br/>
    /// ... errors changes
    /// <br/>
    /// ... warnings changes
    /// <br/>
    /// the value of the related property are the new numbers
    /// </summary>
    /// <param name="newCount"></param>
    public delegate void CountErrorsChanged(int newCount);

    /// <summary>
    /// Same rule as for errors: the argument is the new count of warnings.
    /// </summary>
    public delegate void CountWarningsChanged(int newCount);

    /// <summary>
    /// The argument is the new count of notices.
    /// </summary>
    public delegate void CountInformationsChanged(int newCount);
}
