/*
 * Resizes the selected shape by dragging one selection marker while the opposite marker stays
 * fixed. Each move rebuilds the working shape's bounds from the two points. Release commits them
 * through MoveRotateShape and returns to the normal state. ResizingArrow reuses this flow but
 * positions an arrow by its end points, so its direction follows which end was grabbed.
 */
using System;
using System.Drawing;

namespace ImageEditor.ViewStates
{
    class ResizingSelection: SelectionOperation
    {
        PointF _opposite;
        SizeF _offset;

        public ResizingSelection(View view, ImageEditor.Shapes.Shape.SelectionMarker marker)
            : base(view)
        {
            // The gap between the grabbed marker's center and the cursor is kept, so the marker
            // does not jump onto the cursor; a marker at (50, 50) grabbed at (47, 52) gives an
            // offset of (3, -2).
            _offset = new SizeF(
                marker.Center.X - CurrentPoint.X,
                marker.Center.Y - CurrentPoint.Y);

            _opposite = marker.Opposite.Center;

            _view.StatusBarText = "Move mouse to set new shape's size and release when done";
        }

        PointF CurrentPoint
        {
            get
            {
                return _view.PointToClient(System.Windows.Forms.Control.MousePosition);
            }
        }

        public override void OnMouseMove()
        {
            _view.Invalidate(_shape);

            PointF current = CurrentPoint;
            current.X += _offset.Width;
            current.Y += _offset.Height;
            PositionShapeByPoints(_opposite, current);

            _view.Invalidate(_shape);
        }

        protected virtual void PositionShapeByPoints(PointF opposite, PointF current)
        {
            _shape.Bounds = PointsToRect(opposite, current);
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

        private RectangleF PointsToRect(PointF pt1, PointF pt2)
        {
            // Orders the two corners, so dragging past the fixed point flips the shape instead of
            // giving negative sizes; for example (10, 10) and (4, 30) give a rectangle at (4, 10)
            // sized 6 by 20.
            return new RectangleF(Math.Min(pt1.X, pt2.X),
                Math.Min(pt1.Y, pt2.Y),
                Math.Abs(pt1.X - pt2.X),
                Math.Abs(pt1.Y - pt2.Y));
        }
    }

    class ResizingArrow: ResizingSelection
    {
        bool _draggingStart;

        public ResizingArrow(View view, ImageEditor.Shapes.Shape.SelectionMarker marker)
            :base(view, marker)
        {
            _draggingStart = marker.MarkerType == ImageEditor.Shapes.Shape.MarkerType.ArrowStart;
        }

        protected override void PositionShapeByPoints(PointF opposite, PointF current)
        {
            ImageEditor.Shapes.ArrowShape arrow = _shape as ImageEditor.Shapes.ArrowShape;
            if (_draggingStart)
            {
                // When the start marker was grabbed, the cursor point is passed as the arrow's
                // start, so the arrow keeps its direction.
                arrow.PositionByPoints(current, opposite);
            }
            else
            {
                arrow.PositionByPoints(opposite, current);
            }
        }

    }
}
