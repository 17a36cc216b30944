/*
 * Enables watched commands only while the view has a selected shape.
 */
namespace ImageEditor.Commands
{
    internal class SelectedShapeNotEmpty : StateWatcher
    {
        protected override bool IsEnabled()
        {
            return View.SelectedShape != null;
        }
    }
}
