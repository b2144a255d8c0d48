namespace com.mivenia.gedcom.common
{
    /// <summary>
    /// The kind of an individual's event, after its tag.
    /// </summary>
    public enum IndividualEventType
    {
        None,
        BIRTH,
        BAPTISM,
        CHRISTENING,
        Adoption,
        Cremation,
        Naturalization,
        Death,
        Burial,
        Occupation,
        Education,
        LEVEL_OF_EDUCATION,
        GRADUATION,
        IMMIGRATION,
        EMIGRATION,
        UserDefined,
        Christening = CHRISTENING
    }
}
