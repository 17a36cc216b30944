/*
 * Base state for operations on the selected shape. It works on a clone, so the model's shape is
 * untouched while the operation runs. It paints the clone with its own selection frame in place of
 * the normal one and returns to Normal when mouse capture ends.
 */
using System.Drawing;
using ImageEditor.Shapes;
using System.Windows.Forms;

namespace ImageEditor.ViewStates
{
    internal abstract class SelectionOperation : State
    {
        protected Shape _shape;

        public SelectionOperation(View view)
            : base(view)
        {
            // A shape must be selected; a null SelectedShape throws here.
            _shape = _view.SelectedShape.Clone();
            // Capturing the mouse keeps events coming while dragging, and losing capture ends the
            // operation through OnCaptureChanged.
            _view.Capture = true;
        }

        public override bool PaintSelection
        {
            get { return false; }
        }

        public override void Paint(Graphics g)
        {
            _shape.Paint(g);
            _view.PaintSelectionAround(g, _shape);
        }

        public override void OnCaptureChanged()
        {
            _view.CurrentState = new Normal(_view);
        }
    }
}
