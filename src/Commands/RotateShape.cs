/*
 * Sets a shape's rotation angle as an undoable command. SetContext records the target shape, the
 * requested angle and the shape's angle at that moment, which Unexecute restores.
 */
using ImageEditor.Shapes;

namespace ImageEditor.Commands
{
    class RotateShape:Command
    {
        public RotateShape(View view):base(view,UndoOptions.AddToStack)
        {
        }
        public override void SetContext(ICommandContext context)
        {
            RotateShapeContext c = context 
                as RotateShapeContext;
            _shape = c.Shape;
            _newAngle = c.NewAngle;
            _oldAngle = _shape.Angle;
        }
        Shape _shape;
        double _oldAngle;
        double _newAngle;
        protected override void Execute()
        {
            // Invalidating both before and after the change repaints the area the shape covered at
            // the old angle and the area it covers at the new one.
            _view.Invalidate(_shape);
            _shape.Angle = _newAngle;
            _view.Invalidate(_shape);
        }
        protected override void Unexecute()
        {
            _view.Invalidate(_shape);
            _shape.Angle = _oldAngle;
            _view.Invalidate(_shape);
        }

    }
    class RotateShapeContext:ICommandContext
    {
        public Shape Shape
        {
            get;
            set;
        }
        public double NewAngle
        {
            get;
            set;
        }

    }

}
