/*
 * Extension that returns a rectangle's center using integer division, so a width of 5 from Left 0
 * gives X 2.
 */
using System.Drawing;

namespace com.mivenia.framework.gui.controls.helper
{
    public static class Arithmetics
    {
        public static Point Center(this Rectangle rectangle)
        {
            return new Point(rectangle.Left + rectangle.Width / 2, rectangle.Top + rectangle.Height / 2);
        }
    }
}
