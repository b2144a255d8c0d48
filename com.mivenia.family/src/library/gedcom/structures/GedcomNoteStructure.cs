namespace com.mivenia.gedcom.structures
{
    /// <summary>
    /// A NOTE below a record: either the text itself or a pointer "@N1@" to a note record.
    /// </summary>
    public class GedcomNoteStructure : GedcomStructure
    {
        /// <summary>
        /// The id of the note record pointed to, or null.
        /// </summary>
        public string XRefId => IsPointer ? Value : null;

        public string Data => IsPointer ? string.Empty : Value;

        public string Text => Data;

        private bool IsPointer => Value.Length > 2 && Value.StartsWith("@") && Value.EndsWith("@");
    }
}
