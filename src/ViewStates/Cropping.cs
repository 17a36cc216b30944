/*
 * Waits for a left press, showing the crop cursor and a hint, then starts a DraggingCropBand from
 * the mouse's screen position.
 */
using System.Windows.Forms;

namespace ImageEditor.ViewStates {
    internal class Cropping : State {
        public Cropping(View view) : base(view) {
            _view.Cursor = CustomCursors.Cursor[CustomCursorType.Crop];
            _view.StatusBarText = "Press left button, and drag to crop the image";
        }

        #region State Members

        public override void OnLeftButtonDown() {
            _view.CurrentState = new DraggingCropBand(_view, Control.MousePosition);
        }

        #endregion
    }
}
