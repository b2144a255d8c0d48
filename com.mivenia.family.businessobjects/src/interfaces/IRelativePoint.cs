using System.Drawing;

namespace com.mivenia.family.businessobjects.interfaces
{
    /// <summary>
    /// This class smove a x/y point within an image
    /// </summary>
    public interface IRelativePoint
    {
        /// <summary>
        /// This point marker has usable values
        /// </summary>
        bool Valid { get; }
        /// <summary>
        /// Short text describing the marker's position.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Position as a fraction of the image size, so the marker stays put when the image is
        /// scaled; e.g. 0.5 is the middle.
        /// </summary>
        double RelativeX { get; }
        double RelativeY { get; }

        /// <summary>
        /// Computes a absolute point from an image shape
        /// </summary>
        /// <param name="size">dimension of example image</param>
        /// <param name="imageRatio">ratio of the displayed marked image</param>
        /// <returns>point for display control</returns>
        Point ToAbsolute(Size size, double imageRatio);
    }
}
