/*
 * Drags the selected shape. Each mouse move offsets the selected shape's bounds by the distance
 * from the press point and stores them in the working shape. Release commits them with
 * MoveRotateShape, and a double click is handed to the normal state.
 */
namespace ImageEditor.ViewStates
{
    class MovingSelection: SelectionOperation
    {
        System.Drawing.Point _start;

        public MovingSelection(View view)
            :base(view)
        {
            // Screen coordinates are enough, since only differences from this point are used.
            _start = System.Windows.Forms.Control.MousePosition;
        }

        public override void OnMouseMove()
        {
            _view.Invalidate(_shape);

            System.Drawing.PointF cur = System.Windows.Forms.Control.MousePosition;
            // For example, a press at (100, 100) with the cursor at (130, 90) gives a delta of
            // (30, -10), which moves bounds at (10, 20) to (40, 10).
            System.Drawing.PointF delta = new System.Drawing.PointF(
                cur.X - _start.X,
                cur.Y - _start.Y);

            var bounds = _view.SelectedShape.Bounds;
            bounds.Offset(delta);
            _shape.Bounds = bounds;

            _view.Invalidate(_shape);
        }

        public override void OnLeftButtonUp()
        {
            //tell the command the changes at the shape
            ImageEditor.Commands.MoveRotateShapeContext ctx = new ImageEditor.Commands.MoveRotateShapeContext();
            ctx.Shape = _view.SelectedShape;
            ctx.NewBounds = _shape.Bounds;
            ctx.NewAngle = _shape.Angle;
            _view.Controller.Execute(typeof(Commands.MoveRotateShape), ctx);

            //return to normal state
            _view.CurrentState = new Normal(_view);
        }

        public override void OnLeftDoubleClick()
        {
            _view.CurrentState = new Normal(_view);
            // The new state gets the same double click, so its own handling still runs.
            _view.CurrentState.OnLeftDoubleClick();
        }
    }
}
