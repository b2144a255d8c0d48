/*
 * A rectangle within an image, stored as top-left and bottom-right RelativePoints with coordinates
 * from 0 to 1, so it stays correct when the image is shown at another size. Its text form is the
 * two point descriptions joined by '-', with empty text meaning the whole image. ToRectangle
 * scales it to pixels for a given size.
 */
namespace com.mivenia.family.businessobjects.tools
{
    using System;
    using System.Drawing;
    using interfaces;

    public class RelativeFrame : IRelativeFrame
    {
        private const double Tolerance = 0.00001;
        private readonly bool _valid;
        private readonly IRelativePoint _topLeft;
        private readonly IRelativePoint _bottomRight;

        public RelativeFrame()
        {
            this._valid = false;
        }

        /// <summary>
        /// Accepts any two opposite corners and sorts them, so (0.8;0.2) and (0.1;0.9) give
        /// top-left (0.1;0.2) and bottom-right (0.8;0.9). If either point is invalid the frame
        /// stays invalid.
        /// </summary>
        public RelativeFrame(IRelativePoint p1, IRelativePoint p2)
        {
            if (!(p1.Valid && p2.Valid))
                return;

            double top = Math.Min(p1.RelativeY, p2.RelativeY);
            double left = Math.Min(p1.RelativeX, p2.RelativeX);
            double bottom = Math.Max(p1.RelativeY, p2.RelativeY);
            double right = Math.Max(p1.RelativeX, p2.RelativeX);
            
            _topLeft = new RelativePoint(left, top);
            _bottomRight = new RelativePoint(right, bottom);

            _valid = _topLeft.Valid && _bottomRight.Valid;
        }

        public RelativeFrame(string description)
        {
            // Empty text stands for the whole image, matching Description, which writes a full
            // frame as empty text.
            if (String.IsNullOrEmpty(description))
            {
                _valid = true;

                _topLeft = new RelativePoint(0, 0);
                _bottomRight = new RelativePoint(1, 1);
                return;
            }

            string[] parts = description.Split('-');
            if (parts.Length > 1)
            {
                _valid = true;
                
                _topLeft = new RelativePoint(parts[0]);
                _bottomRight = new RelativePoint(parts[1]);
            }
        }

        /// <summary>
        /// Builds a new instance on every access.
        /// </summary>
        public static IRelativeFrame Full => new RelativeFrame(new RelativePoint(0.0, 0.0), new RelativePoint(1.0, 1.0));

        public bool Valid => this._valid;

        /// <summary>
        /// The tolerance lets values that are only nearly 0 or 1, such as ones parsed back from
        /// text, still count as a full frame.
        /// </summary>
        public bool IsFull => Math.Abs(_topLeft.RelativeX) < Tolerance && Math.Abs(_topLeft.RelativeY) < Tolerance && Math.Abs(_bottomRight.RelativeX - 1) < Tolerance && Math.Abs(_bottomRight.RelativeY - 1) < Tolerance;

        public string Description
        {
            get
            {
                if (this.IsFull)
                    return string.Empty;

                return string.Join("-", this._topLeft.Description, this._bottomRight.Description);
            }
        }

        public IRelativePoint TopLeft => this._topLeft;
        public IRelativePoint BottomRight => this._bottomRight;

        /// <summary>
        /// Casts truncate toward zero: a frame from (0.25;0.25) to (0.75;0.75) on a 400 by 200 size
        /// gives a 200 by 100 rectangle at (100,50).
        /// </summary>
        public Rectangle ToRectangle(Size scaleTo)
        {
            return new Rectangle(
                new Point(
                    (int)(this._topLeft.RelativeX * scaleTo.Width),
                    (int)(this._topLeft.RelativeY * scaleTo.Height)),
                new Size(
                    (int)((this._bottomRight.RelativeX - this._topLeft.RelativeX) * scaleTo.Width),
                    (int)((this._bottomRight.RelativeY - this._topLeft.RelativeY) * scaleTo.Height)
                ));
        }

    }
}
