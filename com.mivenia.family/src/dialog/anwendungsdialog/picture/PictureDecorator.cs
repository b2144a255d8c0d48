/*
 * Draws overlay controls (left and right arrows and a magnifier) onto a PictureBox and tests mouse
 * points against the same regions. The owner calls NotifyContent to say whether an image and its
 * neighbours exist; these flags gate the hit tests. The owner calls the Draw methods from its
 * painting code. Hover and leave events flip a shared flag and invalidate the box, so the next
 * paint picks either a highlight or a contrast colour. Drawing only happens in the extended style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.picture
{
	internal class PictureDecorator
	{
		private readonly PictureBox mPictureBox;

		private readonly bool mExtendedStyle;

		private bool mMouseLeave;

		private bool mImageContent;

		private bool mHasPrev;
		private bool mHasNext;

		/// <summary>
		/// Arrow positions are given on a 30 by 30 grid and scaled to the target size.
		/// </summary>
		private const float SizeNorm = 30f;

		public PictureDecorator(PictureBox pictureBox, bool extendedStyle)
		{
			mPictureBox = pictureBox;
			mExtendedStyle = extendedStyle;
			mPictureBox.Cursor = mExtendedStyle ? Cursors.Hand : Cursors.Arrow;
			mPictureBox.MouseLeave -= OnMouseLeave;
			mPictureBox.MouseLeave += OnMouseLeave;
			mPictureBox.MouseHover -= OnMouseHover;
			mPictureBox.MouseHover += OnMouseHover;
		}

		public void NotifyContent(bool content, bool prev, bool next)
		{
			mImageContent = content;
			mHasPrev = prev;
			mHasNext = next;
		}

		public void DrawLeftArrow(Graphics g, Rectangle r)
		{
			var height = r.Height;
			var width = r.Width;
			var norm = width * 1f / SizeNorm;
			var y = height * 27f / SizeNorm;
			// For a 300 by 300 rectangle the tip lands at (10, 270) and the base runs from (30,
			// 250) to (30, 290), so the arrow points left from the bottom-left corner.
			var p0 = new PointF(norm, y);
			var p1 = new PointF(width * 3f / SizeNorm, height * 25f / SizeNorm);
			var p2 = new PointF(width * 3f / SizeNorm, height * 29f / SizeNorm);
			if (!mExtendedStyle) return;
			var color = GetArrowColor();
			g.FillPolygon(new SolidBrush(color), new[] { p0, p1, p2 });
		}

		public void DrawRightArrow(Graphics g, Rectangle r)
		{
			var height = r.Height;
			var width = r.Width;
			// This mirrors the left arrow, with the tip at 29/30 of the width and the base at
			// 27/30.
			var x = width * 29f / SizeNorm;
			var y = height * 27f / SizeNorm;
			var p0 = new PointF(x, y);
			var p1 = new PointF(width * 27f / SizeNorm, height * 25f / SizeNorm);
			var p2 = new PointF(width * 27f / SizeNorm, height * 29f / SizeNorm);
			if (!mExtendedStyle) return;
			var color = GetArrowColor();
			g.FillPolygon(new SolidBrush(color), new[] { p0, p2, p1 });
		}

		public void DrawMagnifier(Graphics g, Rectangle r)
		{
			// The magnifier fits a box one fifth of the height tall and three quarters of that
			// wide. For height 200 that box is 40 by 30, with a lens about 21.4 across, a plus
			// sign inside it and a handle down to the bottom-left.
			var norm = r.Height / 5f;
			var width = norm * 3f / 4f;
			var lx = width / 3f;
			var ly = norm / 6f;
			var size = new SizeF(width * 5f / 7f, width * 5f / 7f);
			var c0 = new PointF(width * 12f / 24f, norm * 10f / 24f);
			var c1 = new PointF(width * 21f / 24f, norm * 10f / 24f);
			var c2 = new PointF(width * 16f / 24f, norm * 7f / 24f);
			var c3 = new PointF(width * 16f / 24f, norm * 14f / 24f);
			var l0 = new PointF(width / 4f, norm);
			var l1 = new PointF(width * 6f / 11f, norm * 2f / 3f);
			var lens = new PointF(lx, ly);
			if (!mExtendedStyle) return;
			var color = GetArrowColor();
			g.DrawEllipse(new Pen(color, 2f), new RectangleF(lens, size));
			g.DrawLine(new Pen(color, 2f), c0, c1);
			g.DrawLine(new Pen(color, 2f), c2, c3);
			g.DrawLine(new Pen(color, 3f), l0, l1);
		}

		public bool HitsMagnifier(Point point)
		{
			// This is the same box as DrawMagnifier, in integer pixels of the PictureBox: height
			// 200 gives a hit area 30 wide and 40 tall at the top left.
			int by = mPictureBox.Height / 5;
			int bx = by * 3 / 4;
			if (!mImageContent) return false;
			if (point.X > bx) return false;
			return point.Y <= by;
		}

		public bool HitsArrow(Point point, out bool left)
		{
			// The arrow zones lie in the bottom strip, from 24/30 of the height down, within 4/30
			// of the width from either side edge.
			float by = mPictureBox.Height * 24f / SizeNorm;
			float bxl = mPictureBox.Width * 4f / SizeNorm;
			float bxr = mPictureBox.Width * 26f / SizeNorm;
			// left is set from the zone alone, so it can be true even when the method returns
			// false because there is no previous image.
			left = point.X <= bxl && point.Y >= by;
			var right = point.X >= bxr && point.Y >= by;
			if (mHasPrev && left) return true;
			return mHasNext && right;
		}

		private void OnMouseLeave(Object sender, EventArgs e)
		{
			mMouseLeave = false;
			mPictureBox.Invalidate();
		}

		private void OnMouseHover(Object sender, EventArgs e)
		{
			// Hover sets the flag only in extended style, so plain boxes never get the green
			// highlight.
			mMouseLeave = mExtendedStyle;
			mPictureBox.Invalidate();
		}

		private Color GetArrowColor()
		{
			// Hovered controls are opaque LawnGreen; otherwise they are translucent (alpha 80) in
			// black or white, picked from the picture.
			int a = mMouseLeave ? 255 : 80;
			return Color.FromArgb(a, mMouseLeave ? Color.LawnGreen : GetColorTune());
		}

		private Color GetColorTune()
		{
			double rgb = 0;
			if (mPictureBox.Image is Bitmap bitmap)
			{
				// This samples a 10 by 10 grid at 1/48 to 10/48 of each dimension, which is the
				// top-left corner, and sums the Rec. 709 luma of each sample.
				for (int w = 0; w < 10; w++)
				{
					var x = bitmap.Width * (w + 1) / 48;
					for (int h = 0; h < 10; h++)
					{
						var y = bitmap.Height * (h + 1) / 48;
						Color pixColor = bitmap.GetPixel(x, y);
						rgb += 0.2126 * pixColor.R + 0.7152 * pixColor.G + 0.0722 * pixColor.B;
					}
				}
			}

			// 12700 over 100 samples is an average luma of 127. Bright corners get black and dark
			// ones get white, as does a missing bitmap (sum 0).
			return (rgb > 12700) ? Color.Black : Color.White;
		}
	}
}
