/*
 * Band selection over the background image, started at the current mouse position when Normal
 * finds a left click that hits no shape.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor.ViewStates {
    internal class SelectingImage : DraggingBand {
        public SelectingImage(View view) : base(view, Control.MousePosition) {
            _view.Cursor = Cursors.Cross;
            _view.StatusBarText = "Drag and release to select a part of background image";            
        }

        #region DraggingBand Members

        protected override void OnSelect(Rectangle rect) {
            // Stored in client coordinates; a zero-sized drag becomes an empty selection through
            // the view's setter.
            _view.SelectedBackground = _view.RectangleToClient(rect);
            _view.CurrentState = new Normal(_view);
        }
        #endregion
    }
}
