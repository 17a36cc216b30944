/*
 * Base for the view's input states. View forwards each mouse and key event to the current state,
 * whose handlers do nothing unless overridden, and asks it whether to paint the selection and to
 * draw its own overlay. The shared TryEnterText helper edits a text shape's text and colors
 * through a dialog.
 */
using System.Drawing;
using ImageEditor.Shapes;
using ImageEditor.Commands;

namespace ImageEditor.ViewStates {
    internal abstract class State {
        protected View _view;
        protected Model _model;

        public State(View view) {
            _view = view;
            // The model is read once, when the state is created.
            _model = _view.Model;
        }
        #region Events
        public virtual void OnCaptureChanged() {
        }
        public virtual void OnLeftButtonDown() {
        }
        public virtual void OnLeftButtonUp() {
        }
        public virtual void OnRightButtonDown() {
        }
        public virtual void OnRightButtonUp() {
        }
        public virtual void OnMouseMove() {
        }
        public virtual void OnKeyPressed(char key) {
        }
        public virtual void OnLeftDoubleClick() {
        }
        public virtual void OnMouseWheel(int delta) {
        }
        /// <summary>
        /// Defaults to true; when false, View skips the selected shape and its markers.
        /// </summary>
        public virtual bool PaintSelection {
            get {
                return true;
            }
        }
        #endregion

        public virtual void Paint(Graphics g) {
        }

        protected void TryEnterText(Shape shape, bool useCommand) {
            // When called off the UI thread, the call is queued to the view's thread and this call
            // returns at once, before any dialog is shown.
            if (_view.InvokeRequired) {
                _view.BeginInvoke(new TryEnterTextInvoker(TryEnterText), new object[] {
                    shape, useCommand
                });
                return;
            }
            if (shape is TextBased) {
                TextBased ts = (TextBased) shape;
                TextValuesDialog dialog = new TextValuesDialog();
                dialog.UserText = ts.Text;
                dialog.ForeShapeColor = ts.Color;
                dialog.BackShapeColor = ts.FillColor;
                if (dialog.ShowDialog(_view) == System.Windows.Forms.DialogResult.OK) {
                    // With useCommand set, the changes go through SetTextBasedSettings; otherwise
                    // the shape's text and colors are set directly.
                    if (useCommand) {
                        SetTextBasedSettingsContext context = new SetTextBasedSettingsContext();
                        context.Shape = ts;
                        context.NewText = dialog.UserText;
                        context.NewColor = dialog.ForeShapeColor;
                        context.NewFillColor = dialog.BackShapeColor;
                        _view.Controller.Execute(typeof(SetTextBasedSettings), context);
                    }
                    else {
                        ts.Text = dialog.UserText;
                        ts.FillColor = dialog.BackShapeColor;
                        ts.Color = dialog.ForeShapeColor;
                    }
                }
                // Disposed whether the dialog was confirmed or cancelled.
                dialog.Dispose();
            }
        }

        private delegate void TryEnterTextInvoker(Shape shape, bool useCommand);
    }

}
