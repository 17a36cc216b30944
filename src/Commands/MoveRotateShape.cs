/*
 * Undoable change of one shape's bounds and angle together. SetContext records the shape's current
 * values as the undo target, so it has to run before the shape is changed.
 */
using ImageEditor.Shapes;
using System.Drawing;

namespace ImageEditor.Commands
{
    class MoveRotateShape: Command
    {
        Shape _shape;
        RectangleF _oldBounds;
        RectangleF _newBounds;
        double _oldAngle;
        double _newAngle;

        public MoveRotateShape(View view)
            : base(view, UndoOptions.AddToStack)
        { }

        public override void SetContext(ICommandContext context)
        {
            MoveRotateShapeContext ctx = context as MoveRotateShapeContext;
            _shape = ctx.Shape;
            _newBounds = ctx.NewBounds;
            _oldBounds = _shape.Bounds;

            _newAngle = ctx.NewAngle;
            _oldAngle = _shape.Angle;
        }

        protected override void Execute()
        {
            // Invalidating both before and after the change repaints the shape's old area and its
            // new one.
            _view.Invalidate(_shape);
            _shape.Bounds = _newBounds;
            _shape.Angle = _newAngle;
            _view.Invalidate(_shape);
        }

        protected override void Unexecute()
        {
            _view.Invalidate(_shape);
            _shape.Bounds = _oldBounds;
            _shape.Angle = _oldAngle;
            _view.Invalidate(_shape);
        }
    }
}
