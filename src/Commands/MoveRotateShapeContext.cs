/*
 * Carries the shape and its target bounds and angle for MoveRotateShape.
 */
using ImageEditor.Shapes;
using System.Drawing;

namespace ImageEditor.Commands
{
    class MoveRotateShapeContext: ICommandContext
    {
        public Shape Shape { get; set; }
        public RectangleF NewBounds { get; set; }
        public double NewAngle { get; set; }
    }
}
