/*
 * Draws an ellipse outline, four units wide and in the shape's color, inside the bounds that Paint
 * passes after applying the rotation.
 */
using System; 
using System.Drawing; 
using System.Drawing.Drawing2D;

namespace ImageEditor.Shapes
{
    [Serializable][CreationCursor(CustomCursorType.Ellipse)]
    class EllipseShape : Shape
    {
        public EllipseShape()
        {
        }
        public override void PaintAt(Graphics g, RectangleF bounds)
        {
            using (Pen pen = new Pen(Color, 4))
            {
                g.DrawEllipse(pen, bounds);
            }
        }
    } 
}
