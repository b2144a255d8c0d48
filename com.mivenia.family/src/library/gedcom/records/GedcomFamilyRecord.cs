#region

using System.Collections.Generic;
using System.Linq;
using com.mivenia.gedcom.structures;

#endregion

namespace com.mivenia.gedcom.records
{
    /// <summary>
    /// A FAM record: the ids of husband, wife and children, and the family events.
    /// </summary>
    public class GedcomFamilyRecord : GedcomRecord
    {
        public string Husband => ValueOf("HUSB");

        public string Wife => ValueOf("WIFE");

        public IEnumerable<string> Children => ValuesOf("CHIL");

        public List<GedcomEventStructure> Events =>
            ChildRecords.OfType<GedcomEventStructure>().Where(e => GedcomEventStructure.FamilyEventTags.Contains(e.Tag)).ToList();
    }
}
