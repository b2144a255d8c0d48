namespace com.mivenia.gedcom.common
{
    /// <summary>
    /// The kind of a family's event, after its tag.
    /// </summary>
    public enum FamilyEventType
    {
        NONE,
        MARRIED,
        DIVORCE,
        DIVORCE_FILING,
        ANNULMENT
    }
}
