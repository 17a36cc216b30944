/*
 * The idle state. It hit-tests the mouse against the selected shape's markers, its body and the
 * selected background, then either sets the cursor and status text on hover or, on a left press,
 * switches the view to a moving, resizing, rotating or band-selecting state. Right clicks open a
 * context menu with clipboard and edit items, typing or double-clicking edits a selected text
 * shape, and the mouse wheel zooms the image through an AdjustImage command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ImageEditor.Shapes;
using ImageEditor.Commands;

namespace ImageEditor.ViewStates {
    internal class Normal : State {
        private enum MouseLocation{None, Body, TopLeft, TopRight, BottomLeft, BottomRight, RotationPoint, ArrowStart, ArrowEnd, SelectedBackground};
        /// <summary>
        /// Maps the seven marker types handled here to hit locations; None, Body and
        /// SelectedBackground have no marker and come from the other checks in HitTest.
        /// </summary>
        private static Dictionary<Shape.MarkerType, MouseLocation> _mouseLocations;

        static Normal() {
            _mouseLocations = new Dictionary<Shape.MarkerType, MouseLocation>(5);
            _mouseLocations.Add(Shape.MarkerType.TopLeft, MouseLocation.TopLeft);
            _mouseLocations.Add(Shape.MarkerType.TopRight, MouseLocation.TopRight);
            _mouseLocations.Add(Shape.MarkerType.BottomLeft, MouseLocation.BottomLeft);
            _mouseLocations.Add(Shape.MarkerType.BottomRight, MouseLocation.BottomRight);
            _mouseLocations.Add(Shape.MarkerType.RotationPoint, MouseLocation.RotationPoint);
            _mouseLocations.Add(Shape.MarkerType.ArrowStart, MouseLocation.ArrowStart);
            _mouseLocations.Add(Shape.MarkerType.ArrowEnd, MouseLocation.ArrowEnd);
        }

        public Normal(View view) : base(view) {
            // Repaints the whole view, so any overlay drawn by the previous state disappears, and
            // resets the cursor and status text.
            _view.Invalidate();
            _view.Cursor = Cursors.Arrow;
            _view.StatusBarText = String.Empty;
        }

        #region events

        public override void OnLeftButtonDown() {
            Point pt = _view.PointToClient(Control.MousePosition);
            Shape.SelectionMarker hitMarker;
            switch (HitTest(pt, out hitMarker)) {
                case MouseLocation.Body:
                    _view.CurrentState = new MovingSelection(_view);
                    break;
                case MouseLocation.TopLeft:
                case MouseLocation.TopRight:
                case MouseLocation.BottomLeft:
                case MouseLocation.BottomRight:
                    // The resizing states receive the marker that was hit.
                    _view.CurrentState = new ResizingSelection(_view, hitMarker);
                    break;
                case MouseLocation.RotationPoint:
                    _view.CurrentState = new RotatingSelection(_view);
                    break;
                case MouseLocation.ArrowStart:
                case MouseLocation.ArrowEnd:
                    _view.CurrentState = new ResizingArrow(_view, hitMarker);
                    break;
                default:
                    // Covers both a click on empty area and a click inside the selected
                    // background.
                    OnClickOutOfSelectedShape(pt);
                    break;
            }
        }

        public override void OnRightButtonDown() {
            Point pt = _view.PointToClient(Control.MousePosition);           
            // Marker hits open no menu. Body and background offer Copy and Cut, and Edit is added
            // only for a selected text shape, which never happens on a bare background selection
            // because the two selections exclude each other.
            switch (HitTest(pt)) {                
                case MouseLocation.Body:
                case MouseLocation.SelectedBackground:
                    ShowContextMenu(pt, true, _view.SelectedShape is TextBased);
                    break;
                case MouseLocation.None:
                    ShowContextMenu(pt, false, false);
                    break;
            }
        }

        private void ShowContextMenu(Point pt, bool copyAndCut, bool edit) {
            ContextMenu cm = new ContextMenu();
            if (copyAndCut) {
                MenuItem copyItem = new MenuItem("Copy", (o, ea) => _view.Controller.Execute(typeof(ClipboardCopy)));
                MenuItem cutItem = new MenuItem("Cut", (o, ea) => _view.Controller.Execute(typeof(ClipboardCut)));
                cm.MenuItems.Add(copyItem);
                cm.MenuItems.Add(cutItem);
            }
            MenuItem pasteItem = new MenuItem("Paste", (o, ea) => _view.Controller.Execute(typeof(ClipboardPaste)));
            // Paste is always listed but is enabled only when the clipboard holds data that can be
            // pasted.
            pasteItem.Enabled = AcceptableDataInClipboard.CanPaste;
            cm.MenuItems.Add(pasteItem);
            if (edit) {
                MenuItem editItem = new MenuItem("Edit", (o, ea) => TryEnterText(_view.SelectedShape, true));
                // A menu item captioned with a single dash is drawn as a separator line.
                cm.MenuItems.Add(new MenuItem("-"));
                cm.MenuItems.Add(editItem);
            }
            cm.Show(_view, pt);
        }

        private void OnClickOutOfSelectedShape(Point pt) {
            // Selects the first shape, in model order, that contains the point. A miss clears the
            // selection and starts a band selection on the background from the current mouse
            // position.
            foreach (Shape shape in _model.Shapes) {
                if (shape.Contains(pt)) {
                    _view.SelectedShape = shape;
                    return;
                }
            }
            _view.SelectedShape = null;
            _view.CurrentState = new SelectingImage(_view);
        }

        public override void OnMouseMove() {
            Point pt = _view.PointToClient(Control.MousePosition);
            switch (HitTest(pt)) {
                case MouseLocation.Body:
                    _view.Cursor = Cursors.SizeAll;
                    _view.StatusBarText = "Click and drag to move the shape";                    
                    break;
                case MouseLocation.TopLeft:
                case MouseLocation.BottomRight:
                    _view.Cursor = Cursors.SizeNWSE;
                    _view.StatusBarText = "Click and drag to resize the shape";
                    break;
                case MouseLocation.TopRight:
                case MouseLocation.BottomLeft:
                    _view.Cursor = Cursors.SizeNESW;
                    _view.StatusBarText = "Click and drag to resize the shape";
                    break;
                case MouseLocation.RotationPoint:
                    _view.Cursor = CustomCursors.Cursor[CustomCursorType.Rotation];
                    _view.StatusBarText = "Click and drag to rotate the shape";
                    break;
                case MouseLocation.ArrowStart:
                    _view.Cursor = Cursors.SizeNESW;                    
                    _view.StatusBarText = "Click and drag to resize the arrow";
                    break;
                case MouseLocation.ArrowEnd:
                    _view.Cursor = Cursors.SizeNWSE;                    
                    _view.StatusBarText = "Click and drag to resize the arrow";
                    break;
                default:
                    _view.Cursor = Cursors.Arrow;
                    _view.StatusBarText = String.Empty;
                    break;
            }
        }

        private MouseLocation HitTest(Point pt) {
            Shape.SelectionMarker hitMarker;
            return HitTest(pt, out hitMarker);
        }

        private MouseLocation HitTest(Point pt, out Shape.SelectionMarker hitMarker) {
            hitMarker = null;
            if (_view.SelectedShape != null) {
                foreach (Shape.SelectionMarker marker in _view.SelectedShape.SelectionMarkers) {
                    // Markers are tested before the body, so a marker overlapping the shape takes
                    // precedence. Only the selected shape is tested here; other shapes are found
                    // by OnClickOutOfSelectedShape.
                    if (marker.Bounds.Contains(pt)) {
                        hitMarker = marker;
                        return _mouseLocations[marker.MarkerType];
                    }
                }
                if (_view.SelectedShape.Contains(pt))
                    return MouseLocation.Body;
            }
            // Reached when no shape is selected or the point missed the selected shape.
            if (_view.SelectedBackground.Contains(pt)) {
                return MouseLocation.SelectedBackground;
            }
            return MouseLocation.None;
        }

        public override void OnKeyPressed(char key) {
            // The pressed character is not used; any key that reaches here starts the EditText
            // command for a selected text shape.
            EditSelectionIfTextBased();
        }

        public override void OnLeftDoubleClick() {
            EditSelectionIfTextBased();
        }

        private void EditSelectionIfTextBased() {
            TextBased tb = _view.SelectedShape as TextBased;
            if (tb != null) {
                _view.Controller.Execute(typeof(EditText));
            }
        }

        public override void OnRightButtonUp() {
            Point pt = _view.PointToClient(Control.MousePosition);           
            // Releasing the right button over the selected shape's body opens the text dialog;
            // TryEnterText does nothing for shapes that are not text.
            if (HitTest(pt) == MouseLocation.Body) {
                TryEnterText(_view.SelectedShape, true);
            }            
        }

        public override void OnMouseWheel(int delta) {            
            // Works on a clone, so the model's quality is replaced only through the AdjustImage
            // command. Each notch up multiplies Size by 1.05, and a notch down or a zero delta
            // divides by 1.05, so 1.0 becomes 1.05 and then returns to 1.0.
            ImageEditor.ImageAdjustment.ImageQuality quality = _model.ImageQuality.Clone();
            if (delta > 0)
                quality.Size *= 1.05f;
            else
                quality.Size /= 1.05f;
            AdjustImageContext context = new AdjustImageContext();
            context.Quality = quality;
            _view.Controller.Execute(typeof(AdjustImage), context);
        }
        #endregion
    }
}
