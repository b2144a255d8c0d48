using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.navigation
{
    /// <summary>
    /// base class to contructor subclass of icon collections of a navigation tree
    /// </summary>
    public abstract class TreeIcons
    {
        private readonly ImageList _imageList;

        /// <summary>
        /// Creates instance of a subclass of TreeIcons
        /// </summary>
        /// <param name="imageList">image list to add images to</param>
        protected TreeIcons(ImageList imageList)
        {
            // The list must be set before FillImageList runs, because adding images writes to it.
            _imageList = imageList;

            // This virtual call runs before the subclass constructor body, so overrides must not
            // rely on state the subclass sets in its constructor.
            FillImageList();
        }

        /// <summary>
        /// method must be overridden in a subclass 
        /// to add all images to an image list
        /// </summary>
        protected abstract void FillImageList();

        /// <summary>
        /// Get dictionary of unique keys with indexes of ImageList
        /// </summary>
        private readonly IDictionary<string, int> _imageIndexes = new Dictionary<string, int>();

        /// <summary>
        /// Get index in ImageList for a given unique key
        /// </summary>
        /// <param name="key">unique key of image</param>
        /// <returns>index in ImageList or -1 if not found</returns>
        public int IndexOfKey(string key)
        {
            // Unknown keys give -1, which IconOfIndex maps to null.
            return _imageIndexes.TryGetValue(key, out var imageIndex) ? imageIndex : -1;
        }

        /// <summary>
        /// Get image for given index in ImageList
        /// </summary>
        /// <param name="index">index in ImageList</param>
        /// <returns>image or null, if index is out of range</returns>
        public Image IconOfIndex(int index)
        {
            // Any index outside 0 to Count-1, including -1, returns null instead of throwing.
            return index < 0 || index >= _imageList.Images.Count ? null : _imageList.Images[index];
        }

        /// <summary>
        /// Add image at th enext index with given key
        /// </summary>
        /// <param name="key">unique key to add</param>
        /// <param name="image">bitmap to add</param>
        protected void AddImageList(string key, Image image)
        {
            // The index is taken before adding, so it equals the new image's position; images
            // already in the list push later indices up accordingly.
            var imageIndex = _imageList.Images.Count;

            _imageList.Images.Add(key, image);

            // Adding a key a second time overwrites its stored index with the newer position.
            _imageIndexes[key] = imageIndex;
        }
    }
}
