namespace com.mivenia.gedcom.records
{
    /// <summary>
    /// A NOTE record on level 0, pointed to by "NOTE @N1@".
    /// </summary>
    public class GedcomNoteRecord : GedcomRecord
    {
        public string Data => Value;
    }
}
