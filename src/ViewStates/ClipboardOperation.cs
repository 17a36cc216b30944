/*
 * Waits for the left button after a copy or cut was requested, showing a matching cursor and hint.
 * The press starts a DraggingClipboardBand at the mouse's screen position and passes on whether
 * this is a cut.
 */
using System.Windows.Forms;
using ImageEditor.Commands;

namespace ImageEditor.ViewStates {
    internal class ClipboardOperation : State {
        public ClipboardOperation(View view, bool cut) : base(view) {
            Cut = cut;
            _view.Cursor = CustomCursors.Cursor[cut ? CustomCursorType.Cut : CustomCursorType.Copy];
            _view.StatusBarText = "Press left button, and drag to establish part of the image to " + (Cut ? "cut" : "copy");
        }

        #region Properties
        public bool Cut {
            get;
            set;
        }
        #endregion

        #region Events

        public override void OnLeftButtonDown() {
            _view.CurrentState = new DraggingClipboardBand(_view, Control.MousePosition, Cut);
        }
        #endregion
    }
}
