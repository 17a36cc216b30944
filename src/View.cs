/*
 * Displays the model's image with its shapes on top, and routes mouse and keyboard input to the
 * current State object, which decides what each gesture does. The view holds at most one of two
 * selections, a shape or a background rectangle: setting either one clears the other, and both
 * setters repaint only the affected areas. Painting goes image, background selection, shapes,
 * markers, then the state's overlay.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ImageEditor.Shapes;
using ImageEditor.ViewStates;
using System.Drawing.Drawing2D;
using System.Drawing.Text;


namespace ImageEditor {
    internal class View : Control {
        private State _state;
        private Shape _selectedShape;
        private ToolStripStatusLabel _statusBar;
        private RectangleF _selectedBackground = Rectangle.Empty;

        #region Constructor
        public View(Model model, ToolStripStatusLabel statusBar) {
            _statusBar = statusBar;
            // Model and the status label must be set before the first state is built, because the
            // State constructor reads Model and Normal sets the status text.
            Model = model;
            Size = Size.Round(model.Bounds.Size);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            CurrentState = new Normal(this);           
        }
        #endregion

        #region Properties
        public Controller Controller {
            get;
            set;
        }

        public Model Model {
            get;
            private set;
        }

        public State CurrentState {
            get {
                return _state;
            }
            set {
                _state = value;                
            }
        }
        
        public Shape SelectedShape {
            get {
                return _selectedShape;
            }
            set {
                // Repeated assignments are ignored; otherwise both the old and the new shape areas
                // are repainted, so the markers move with the selection.
                if (_selectedShape != value) {
                    if (_selectedShape != null) {
                        Invalidate(_selectedShape);
                    }
                    _selectedShape = value;
                    if (_selectedShape != null) {
                        Invalidate(_selectedShape);
                        // A shape selection and a background selection never coexist. The
                        // background setter clears the shape in turn, and this does not recurse,
                        // because each setter only clears the other with null or empty.
                        SelectedBackground = Rectangle.Empty;
                    }
                }
            }
        }

        public RectangleF SelectedBackground {
            get {
                return _selectedBackground;
            }
            set {
                // A rectangle with zero width or height counts as no selection, so a click without
                // a drag leaves the background unselected.
                if (value.Width == 0 || value.Height == 0) {
                    value = RectangleF.Empty;
                }
                if (_selectedBackground != value) {
                    // Invalidating both before and after the assignment repaints the area being
                    // left as well as the new one.
                    InvalidateSelectedBackground();
                    _selectedBackground = value;
                    InvalidateSelectedBackground();
                    if (!_selectedBackground.IsEmpty) {
                        SelectedShape = null;
                    }
                }
            }
        }

        private void InvalidateSelectedBackground() {
            if (!_selectedBackground.IsEmpty) {
                RectangleF inflated = _selectedBackground;
                // Inflating by one pixel also covers the black outline, which DrawRectangle draws
                // one pixel past the right and bottom edges.
                inflated.Inflate(1, 1);
                Invalidate(Rectangle.Round(inflated));
            }
        }
        #endregion
        
        #region Painting Methods
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.TextContrast = 12;
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.DrawImage(Model.Image, Point.Empty);
            if (!_selectedBackground.IsEmpty) {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(50, Color.Gray))) {
                    e.Graphics.FillRectangle(brush, SelectedBackground);
                }
                e.Graphics.DrawRectangle(Pens.Black, Rectangle.Round(SelectedBackground));
            }
            foreach (Shape shape in Model.Shapes) {
                // When the state turns PaintSelection off, the selected shape is skipped here, so
                // only the other model shapes are drawn; the state's Paint call runs last.
                if (_state.PaintSelection || _selectedShape != shape)
                    shape.Paint(e.Graphics);
            }
            if (_selectedShape != null && _state.PaintSelection) {
                PaintSelectionAround(e.Graphics, _selectedShape);
            }
            _state.Paint(e.Graphics);
        }

        public void PaintSelectionAround(Graphics g, Shape shape) {
            foreach (Shape.SelectionMarker marker in shape.SelectionMarkers) {
                // Rotation markers are filled light green and every other marker white, each with
                // a black outline.
                Color c = (marker.MarkerType == Shape.MarkerType.RotationPoint) ? Color.LightGreen : Color.White;
                using (Brush b = new SolidBrush(c)) {
                    g.FillEllipse(b, marker.Bounds);
                }
                g.DrawEllipse(Pens.Black, marker.Bounds);
            }
        }

        public void Invalidate(Shape shape) {
            // Builds the bounding box of all selection markers and widens it by 5 pixels on each
            // side. Example: markers (10,10,6,6) and (50,40,6,6) give left 10, right 56, top 10
            // and bottom 46, so the rectangle (10,10,46,36) becomes (5,5,56,46).
            int left = int.MaxValue, right = 0, top = int.MaxValue, bottom = 0;
            foreach (Shape.SelectionMarker marker in shape.SelectionMarkers) {
                Rectangle b = Rectangle.Round(marker.Bounds);
                left = Math.Min(left, b.Left);
                right = Math.Max(right, b.Right);
                top = Math.Min(top, b.Top);
                bottom = Math.Max(bottom, b.Bottom);
            }
            Rectangle rect = new Rectangle(left, top, right - left, bottom - top);
            rect.Inflate(5, 5);
            base.Invalidate(rect);
        }
        #endregion

        #region User input Events
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            switch (e.Button) {
                case MouseButtons.Left:
                    _state.OnLeftButtonDown();
                    break;
                case MouseButtons.Right:
                    _state.OnRightButtonDown();
                    break;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            switch (e.Button) {
                case MouseButtons.Left:
                    _state.OnLeftButtonUp();
                    break;
                case MouseButtons.Right:
                    _state.OnRightButtonUp();
                    break;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            _state.OnMouseMove();
        }

        protected override void OnMouseCaptureChanged(EventArgs e) {
            _state.OnCaptureChanged();
        }

        protected override void OnDoubleClick(EventArgs e) {
            base.OnDoubleClick(e);
            _state.OnLeftDoubleClick();
        }

        protected override void OnKeyPress(KeyPressEventArgs e) {
            base.OnKeyPress(e);
            // Characters typed with Alt or Ctrl held, or already marked handled by a KeyPress
            // handler, never reach the state.
            if (!e.Handled && ((Control.ModifierKeys & Keys.Alt) != Keys.Alt) && ((Control.ModifierKeys & Keys.Control) != Keys.Control)) {
                _state.OnKeyPressed(e.KeyChar);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e) {
            _state.OnMouseWheel(e.Delta);
        }
        #endregion

        #region Miscellaneous
        public string StatusBarText {
            get {
                return _statusBar.Text;
            }
            set {
                _statusBar.Text = value;
            }
        }

        public Image GetCompositeImage(Rectangle bounds) {
            // Cuts the given client area out of a full composite; the temporary full image is
            // disposed here and the caller owns the returned bitmap.
            Bitmap composite = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(composite))
            using (Image whole = GetCompositeImage()) {
                g.DrawImage(whole, 0, 0, bounds, GraphicsUnit.Pixel);
            }
            return composite;
        }

        public Image GetCompositeImage() {
            Bitmap img = new Bitmap(Width, Height);
            // Writes the fields directly instead of going through the properties, so hiding and
            // restoring the selections triggers no repaint. With both cleared, OnPaint draws every
            // shape and no markers or gray overlay.
            Shape shape = _selectedShape;
            _selectedShape = null;
            RectangleF background = _selectedBackground;
            _selectedBackground = Rectangle.Empty;
            DrawToBitmap(img, ClientRectangle);
            _selectedBackground = background;
            _selectedShape = shape;
            return img;
        }
        #endregion
    }
}
