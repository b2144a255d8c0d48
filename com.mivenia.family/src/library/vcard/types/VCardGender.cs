namespace com.mivenia.vCards.types
{
    /// <summary>
    /// The gender of a card: unknown, Herr (male), Dame (female).
    /// </summary>
    public enum VCardGender
    {
        unk,
        hr,
        da
    }
}
