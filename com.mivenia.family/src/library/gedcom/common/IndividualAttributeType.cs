namespace com.mivenia.gedcom.common
{
    /// <summary>
    /// The kind of an individual's attribute, after its tag.
    /// </summary>
    public enum IndividualAttributeType
    {
        None,
        OccupationType,
        Education,
        Nobility,
        Residence
    }
}
