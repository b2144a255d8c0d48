using System.Drawing;

namespace com.mivenia.family.businessobjects.interfaces
{
    /// <summary>
    /// Rectangular area within an image
    /// </summary>
    public interface IRelativeFrame
    {
        /// <summary>
        /// both items are valid markers
        /// </summary>
        bool Valid { get; }

        /// <summary>
        /// both items are valid marker and topleft is above and left of bottomright marker
        /// </summary>
        bool IsFull { get; }

        /// <summary>
        /// A descriptive sentence of this item
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Topleft marker
        /// </summary>
        IRelativePoint TopLeft { get; }

        /// <summary>
        /// Bottomright marker
        /// </summary>
        IRelativePoint BottomRight { get; }

        /// <summary>
        /// Returns rectangle scaled to the given size
        /// </summary>
        /// <param name="scaleTo">absolute size of image to get rectangle from</param>
        /// <returns>rectangle for display control</returns>
        Rectangle ToRectangle(Size scaleTo);
    }
}
