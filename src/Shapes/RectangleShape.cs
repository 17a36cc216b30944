/*
 * Serializable shape drawn as an unfilled rectangle outline, 4 wide in its color, on its bounds
 * rounded to whole pixels.
 */
using System;
using System.Drawing;

namespace ImageEditor.Shapes
{
    [Serializable]
    [CreationCursor(CustomCursorType.Rectangle)]
    class RectangleShape: Shape
    {
        public override void PaintAt(Graphics g, RectangleF bounds)
        {
            using (Pen pen = new Pen(Color, 4))
            {
                g.DrawRectangle(pen, Rectangle.Round(bounds));
            }
        }
    }
}
