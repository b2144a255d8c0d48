#region

using System.Collections.Generic;
using System.Linq;
using com.mivenia.gedcom.interfaces;
using com.mivenia.gedcom.structures;

#endregion

namespace com.mivenia.gedcom.records
{
    /// <summary>
    /// One line of a GEDCOM file with the lines below it.
    /// </summary>
    public class GedcomRecord : IMultiMedia
    {
        #region Line

        /// <summary>
        /// The cross-reference id of a level-0 record, such as "@I1@"; null below level 0.
        /// </summary>
        public string Id { get; internal set; }

        public string Tag { get; internal set; }

        /// <summary>
        /// The value with its CONC and CONT lines joined, CONT as a line feed; never null.
        /// </summary>
        public string Value { get; internal set; } = string.Empty;

        public GedcomRecord Parent { get; internal set; }

        public List<GedcomRecord> ChildRecords { get; } = new List<GedcomRecord>();

        #endregion

        #region Common structures

        public IEnumerable<GedcomNoteStructure> Notes => ChildRecords.OfType<GedcomNoteStructure>();

        /// <summary>
        /// The OBJE structures, or null when there are none.
        /// </summary>
        public IEnumerable<GedcomMultimediaStructure> Multimedia
        {
            get
            {
                var multimedia = ChildRecords.OfType<GedcomMultimediaStructure>().ToList();
                return multimedia.Count == 0 ? null : multimedia;
            }
        }

        #endregion

        #region Child values

        internal GedcomRecord Child(string tag)
        {
            return ChildRecords.FirstOrDefault(c => c.Tag == tag);
        }

        /// <summary>
        /// The value of the first child with the tag, or an empty string.
        /// </summary>
        internal string ValueOf(string tag)
        {
            return Child(tag)?.Value ?? string.Empty;
        }

        internal IEnumerable<string> ValuesOf(string tag)
        {
            return ChildRecords.Where(c => c.Tag == tag).Select(c => c.Value).ToList();
        }

        #endregion
    }
}
