/*
 * Shows a color dialog preset to the selected text shape's fill color and, on OK, applies the pick
 * through the undoable SetFillColor command; cancelling changes nothing.
 */
using ImageEditor.Shapes;
using System.Windows.Forms;

namespace ImageEditor.Commands
{
    [StateWatcher(typeof(TextBasedWatcher))]
    class EditFillColor: Command
    {
        public EditFillColor(View view)
            :base(view, UndoOptions.DontAddToStack)
        { }

        protected override void Execute()
        {
            //show the color dialog
            ColorDialog dlg = new ColorDialog();
            dlg.AllowFullOpen = true;
            dlg.AnyColor = true;
            // The cast assumes the selected shape is TextBased.
            dlg.Color = (_view.SelectedShape as TextBased).FillColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SetColorContext ctx = new SetColorContext();
                ctx.Shape = _view.SelectedShape;
                ctx.NewColor = dlg.Color;
                _view.Controller.Execute(typeof(SetFillColor), ctx);
            }
        }
    }
}
