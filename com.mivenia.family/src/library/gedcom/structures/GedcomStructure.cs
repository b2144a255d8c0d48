using com.mivenia.gedcom.records;

namespace com.mivenia.gedcom.structures
{
    /// <summary>
    /// A line below a level-0 record.
    /// </summary>
    public class GedcomStructure : GedcomRecord
    {
    }
}
