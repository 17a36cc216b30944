/*
 * Opens a color dialog preset to the selected shape's color and, only when the user confirms,
 * forwards the picked color to SetColor through the controller; cancelling changes nothing.
 */
using System.Windows.Forms;

namespace ImageEditor.Commands {
    [StateWatcher(typeof(SelectedShapeNotEmpty))]
    internal class EditColor : Command {
        public EditColor(View view) : base(view, UndoOptions.DontAddToStack) {
        }

        #region Command Members

        protected override void Execute() {
            ColorDialog dialog = new ColorDialog();
            dialog.AllowFullOpen = true;
            dialog.AnyColor = true;
            // Reads the selection directly, so a shape must be selected when this runs.
            dialog.Color = _view.SelectedShape.Color;
            if (dialog.ShowDialog() == DialogResult.OK) {
                SetColorContext context = new SetColorContext();
                context.Shape = _view.SelectedShape;
                context.NewColor = dialog.Color;
                _view.Controller.Execute(typeof(SetColor), context);
            }
        }

        #endregion
    }
}
