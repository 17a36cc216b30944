/*
 * Rotates the selected shape around the center of its bounds. Each mouse move sets the working
 * shape's angle from the cursor's direction, and release commits the angle through RotateShape and
 * returns to the normal state.
 */
using System;

namespace ImageEditor.ViewStates
{
    class RotatingSelection : SelectionOperation
    {
        System.Drawing.Point _center;

        public RotatingSelection(View view)
            : base(view)
        {
            var src = _view.SelectedShape.Bounds;
            var middle = new System.Drawing.PointF(
                (src.Left + src.Right) / 2,
                (src.Top + src.Bottom) / 2);

            // Converted to screen coordinates to match Control.MousePosition, and rounded once to
            // whole pixels.
            _center = _view.PointToScreen(System.Drawing.Point.Round(middle));

            _view.StatusBarText = "Move mouse to set new shape's rotation angle and release when done. Hold Shift key to stick to round rotation angles";
        }

        public override void OnMouseMove()
        {
            _view.Invalidate(_shape);
            _shape.Angle = CurrentAngle();
            _view.Invalidate(_shape);
        }

        public override void OnLeftButtonUp()
        {
            //tell the command the changes at the shape
            Commands.RotateShapeContext ctx = new ImageEditor.Commands.RotateShapeContext();
            ctx.Shape = _view.SelectedShape;
            // The committed angle is computed again from the cursor at release.
            ctx.NewAngle = CurrentAngle();
            _view.Controller.Execute(typeof(Commands.RotateShape), ctx);

            //return to normal state
            _view.CurrentState = new Normal(_view);
        }

        double CurrentAngle()
        {
            System.Drawing.Point current = System.Windows.Forms.Control.MousePosition;
            double dx = current.X - _center.X;
            double dy = current.Y - _center.Y;
            // Adding 90 makes straight above the center 0 degrees and straight right 90 degrees;
            // results run from just above -90 up to 270, where directly left gives 270.
            double angle = Math.Atan2(dy, dx) * 180 / Math.PI + 90;

            // With Shift held, the angle snaps to the nearest multiple of 15 degrees; for example
            // 37 becomes 30.
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift)
            {
                //stick to round angle
                angle = Math.Round(angle / 15) * 15;
            }

            return angle;
        }
    }
}
