/*
 * Base state for drawing a dashed rubber-band rectangle while the left button is held, working in
 * screen coordinates throughout. Entering it captures the mouse. Each move redraws the frame, and
 * release erases it and passes the normalized rectangle to the subclass's OnSelect. Losing capture
 * returns the view to Normal.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ImageEditor.ViewStates {
    internal abstract class DraggingBand : State {
        private Point _start;
        private Point _last;
        private Rectangle _allowedRect;

        #region Constructors
        public DraggingBand(View view, Point start) : base(view) {
            _view.Capture = true;
            _start = start;
            _last = start;
            // The band is limited to the part of the view that is visible inside its parent's
            // client area, both given in screen coordinates.
            _allowedRect = Rectangle.Intersect(_view.RectangleToScreen(_view.ClientRectangle),
                                               _view.Parent.RectangleToScreen(_view.Parent.ClientRectangle));                                            
        }
        #endregion

        #region Events

        public override void OnMouseMove() {
            Point lastMouse = RestrictToAllowedArea(Control.MousePosition);
            // hide last position rectangle
            RectangleTo(_last);            
            // show rectangle
            RectangleTo(lastMouse);
            _last = lastMouse;
        }

        private Point RestrictToAllowedArea(Point point) {
            // Clamps each axis into the allowed area: with an allowed area of (100,100,200,150),
            // the point (350,90) becomes (300,100).
            return new Point(Math.Min(_allowedRect.Right, Math.Max(_allowedRect.Left, point.X)), 
                             Math.Min(_allowedRect.Bottom, Math.Max(_allowedRect.Top, point.Y)));
        }

        public override void OnLeftButtonUp() {
            Point mouse = RestrictToAllowedArea(Control.MousePosition);
            // hide last position rectangle
            RectangleTo(_last);
            OnSelect(PointsToRect(_start, mouse));
        }

        public override void OnCaptureChanged() {
            _view.CurrentState = new Normal(_view);
        }

        protected abstract void OnSelect(Rectangle rect);
        #endregion

        private void RectangleTo(Point pt) {
            // A reversible frame inverts the pixels it covers, so drawing the same rectangle a
            // second time restores them.
            ControlPaint.DrawReversibleFrame(PointsToRect(_start, pt), Color.Black, FrameStyle.Dashed);
        }

        private Rectangle PointsToRect(Point pt1, Point pt2) {
            // Orders the corners so that width and height are never negative: (50,80) and (20,30)
            // give (20,30,30,50).
            return new Rectangle(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y),
                                 Math.Abs(pt1.X-pt2.X), Math.Abs(pt1.Y-pt2.Y));
        }
    }
}
