/*
 * Text box shape whose text area is its whole bounds. It fills the bounds with FillColor, draws
 * the text, then outlines the box with Color so the border stays on top.
 */
using System;
using System.Drawing;

namespace ImageEditor.Shapes
{
    [Serializable]
    [CreationCursor(CustomCursorType.Text)]
    internal class Text : TextBased
    {
        public override RectangleF TextRectangle
        {
            get { return Bounds; }
        }

        public override void PaintAt(Graphics g, RectangleF bounds)
        {
            using(Brush brush = new SolidBrush(FillColor))
                g.FillRectangle(brush, bounds);
            PaintText(g, bounds);

            using (var border = new Pen(Color))
                g.DrawRectangle(border, Rectangle.Round(bounds));
        }
    }
}
