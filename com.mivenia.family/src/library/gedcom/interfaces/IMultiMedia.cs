#region

using System.Collections.Generic;
using com.mivenia.gedcom.structures;

#endregion

namespace com.mivenia.gedcom.interfaces
{
    /// <summary>
    /// A record or structure that can link media files.
    /// </summary>
    public interface IMultiMedia
    {
        IEnumerable<GedcomMultimediaStructure> Multimedia { get; }
    }
}
