using System.Collections.Generic;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.enumerations;

namespace com.mivenia.family.businessobjects.interfaces
{
    /// <summary>
    /// Interface to access basic image data of an object
    /// </summary>
    public interface IImageProvider:INullable
    {
        /// <summary>
        /// List of pathes in string format to the images
        /// </summary>
        IEnumerable<string> PhotoPathes { get; set; }
        
        /// <summary>
        /// List of descriptions of the items in photopathes
        /// </summary>
        IEnumerable<string> PhotoDescriptions { get; set; }

        /// <summary>
        /// Enum of the silhouette to be used
        /// </summary>
        Silhouette Silhouette { get; }

        /// <summary>
        /// Text to display as image title
        /// </summary>
        string ImageTitle { get; }
    }
}
