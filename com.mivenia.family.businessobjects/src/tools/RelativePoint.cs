/*
 * A point within an image as fractions from 0 to 1 of its width and height, with conversion to and
 * from positions in a display area of another aspect ratio. Both directions compare the image's
 * height/width ratio with the area's: when the image is proportionally taller it fills the height
 * and is centered horizontally, otherwise it fills the width and is centered vertically. The
 * constructor from a screen point and ToAbsolute are inverses under that layout.
 */
namespace com.mivenia.family.businessobjects.tools
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using interfaces;

    public class RelativePoint : IRelativePoint
    {
        private readonly bool _valid;

        private readonly double _relativeX;

        private readonly double _relativeY;

        public RelativePoint()
        {
            this._valid = false;
        }

        /// <summary>
        /// A coordinate outside 0 to 1 leaves the point invalid with both values at 0.
        /// </summary>
        public RelativePoint(double relativeX, double relativeY)
        {
            if (relativeX < 0 || relativeX > 1)
                return;

            if (relativeY < 0 || relativeY > 1)
                return;

            _valid = true;
            _relativeX = relativeX;
            _relativeY = relativeY;
        }

        /// <summary>
        /// Expects "x;y"; a comma or a dot is accepted as the decimal separator, and Double.Parse throws
        /// on bad numbers. No range check is applied here.
        /// </summary>
        public RelativePoint(string description)
        {
            if (String.IsNullOrEmpty(description))
                return;

            string[] parts = description.Split(';');
            if (parts.Length > 1)
            {
                _valid = true;
                _relativeX = Double.Parse(parts[0].Replace(',', '.'), CultureInfo.InvariantCulture);
                _relativeY = Double.Parse(parts[1].Replace(',', '.'), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// For an area 200 wide and 100 high (ratio 0.5) and a square image (ratio 1), the image
        /// spans x 50 to 150; X 50 gives 0.5 + 0.5 - 1 = 0 and X 150 gives 1. A point outside the
        /// image is clamped to the nearest edge, so the result is always valid.
        /// </summary>
        public RelativePoint(Point point, Size size, double imageRatio)
        {
            if (imageRatio <= 0)
                return;

            if (size.Height <= 0)
                return;

            if (size.Width <= 0)
                return;

            double relativeX, relativeY;
            double modelRatio = (double)size.Height / (double)size.Width;
            if (imageRatio > modelRatio)
            {
                relativeX = 0.5 + point.X * imageRatio / size.Height - 0.5 * size.Width * imageRatio / size.Height;
                relativeY = (double)point.Y / (double)size.Height;
            }
            else
            {
                relativeX = (double) point.X / (double) size.Width;
                relativeY = 0.5 + point.Y / (imageRatio * size.Width) - 0.5 * size.Height / (imageRatio * size.Width);
            }

            if (relativeX < 0)
                relativeX = 0;
            
            if (relativeX > 1)
                relativeX = 1;

            if (relativeY < 0)
                relativeY = 0;

            if (relativeY > 1)
                relativeY = 1;

            _valid = true;
            _relativeX = relativeX;
            _relativeY = relativeY;
        }

        public bool Valid => this._valid;

        /// <summary>
        /// Formatted with the current culture; if that culture uses a comma as decimal separator,
        /// the string constructor still reads the text back.
        /// </summary>
        public string Description => string.Join(";", this._relativeX.ToString(), this._relativeY.ToString());

        public double RelativeX => this._relativeX;

        public double RelativeY => this._relativeY;

        /// <summary>
        /// For the same 200 by 100 area and square image, relative X 0 gives 100 * (0 - 0.5) + 100
        /// = 50. An invalid point gives (0,0).
        /// </summary>
        public Point ToAbsolute(Size size, double imageRatio)
        {
            Point absolute = Point.Empty;
            
            if (!_valid)
                return absolute;

            double modelRatio = (double) size.Height/ (double) size.Width;
            if (imageRatio > modelRatio)
            {
                absolute.X = (int)((size.Height / imageRatio) * (_relativeX - 0.5) + 0.5 * size.Width);
                absolute.Y = (int)(_relativeY * size.Height);
            }
            else
            {
                absolute.X = (int)(_relativeX*size.Width);
                absolute.Y = (int) (imageRatio*size.Width*(_relativeY - 0.5) + 0.5*size.Height);
            }

            return absolute;
        }
    }
}
