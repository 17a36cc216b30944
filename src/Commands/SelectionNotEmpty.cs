/*
 * Enables a command while a background region or a shape is selected.
 */
namespace ImageEditor.Commands
{
    class SelectionNotEmpty: StateWatcher
    {
        protected override bool IsEnabled()
        {
            return !(View.SelectedBackground.IsEmpty) || (View.SelectedShape != null);
        }
    }
}
