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
            g.DrawRectangle(new Pen(Color, 4), Rectangle.Round(bounds));
        }
    }
}
