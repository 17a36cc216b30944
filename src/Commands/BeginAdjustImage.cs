/*
 * Opens the image adjustment dialog on the model's original image, quality and bounds. On OK it
 * hands the chosen quality to the AdjustImage command through the controller, and this launcher
 * itself adds nothing to the undo stacks.
 */
using System.Windows.Forms;

namespace ImageEditor.Commands
{
    [StateWatcher(typeof(StateWatcher))]
    class BeginAdjustImage : Command
    {
        public BeginAdjustImage(View view)
            : base(view, UndoOptions.DontAddToStack)
        { }

        protected override void Execute()
        {
            ImageAdjustment.ImageEdit dlg = new ImageEditor.ImageAdjustment.ImageEdit(_model.OriginalImage,
                _model.ImageQuality, _model.Bounds);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                AdjustImageContext ctx = new AdjustImageContext();
                ctx.Quality = dlg.Quality;
                _view.Controller.Execute(typeof(AdjustImage), ctx);
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is released here
            // after both OK and cancel.
            dlg.Dispose();
        }
    }
}
