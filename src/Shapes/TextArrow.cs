/*
 * Draws a text shape as an arrow pointing right. The left two thirds of the bounds form a shaft
 * covering the middle half of the height, and the right third forms a head covering the full
 * height. The path is filled and outlined. Then the base class paints the text into the shaft
 * band, with the graphics rotated half a turn for angles between 90 and 270 degrees.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using ImageEditor.Shapes;

namespace ImageEditor.Shapes
{
    /// <summary>
    /// Wrapped text surrounded by a detached arrow.

    /// </summary>

    [Serializable]
    [CreationCursor(CustomCursorType.TextArrow)]
    internal class TextArrow : TextBased
    {
        public override void PaintAt(Graphics g, RectangleF bounds)
        {
            float

                left = bounds.Left,
                shaftRight = left + bounds.Width * 2.0f / 3.0f,
                right = bounds.Right,
                top = bounds.Top,
                shaftTop = top + bounds.Height * 1.0f / 4.0f,
                cy = top + bounds.Height * 1.0f / 2.0f,
                shaftBottom = top + bounds.Height * 3.0f / 4.0f,
                bottom = bounds.Bottom;
            using (GraphicsPath gp = new GraphicsPath())
            {
                gp.AddLines(new PointF[] {
                    new PointF(left, shaftTop),
                    new PointF(shaftRight, shaftTop),
                    new PointF(shaftRight, top),
                    new PointF(right, cy),
                    new PointF(shaftRight, bottom),
                    new PointF(shaftRight, shaftBottom),
                    new PointF(left, shaftBottom),
                    new PointF(left, shaftTop) });
                using (Brush fillBrush = new SolidBrush(this.FillColor))
                    g.FillPath(fillBrush, gp);
                using (Pen outlinePen = new Pen(this.Color))
                    g.DrawPath(outlinePen, gp);
            }
            if (Angle > 90.0f && Angle < 270.0d)
            {
                // With a width of 120, the text box starts 20 in and, being 100 wide, ends at the
                // right edge instead of 20 short of it.
                left += bounds.Width / 6.0f;

                // Turn the text by half a turn
                Matrix m = g.Transform;
                m.Rotate(180.0f);
                g.Transform = m;
            }

            PaintText(g, new RectangleF(left, shaftTop, bounds.Width * 5.0f / 6.0f, shaftBottom - shaftTop));
        }

        public override RectangleF TextRectangle
        {
            get
            {
                RectangleF b = Bounds;
                // For Bounds of height 80, this gives a band starting 20 below the top and 40
                // high, matching the shaft; the rotation shift is not applied here.
                return new RectangleF(
                    b.Left, b.Top + b.Height * 1.0f / 4.0f,
                    b.Width * 5.0f / 6.0f, b.Height * 1.0f / 2.0f);
            }
        }
    }
}
