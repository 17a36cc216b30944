/*
 * Treats both the initial cropping state and the band-dragging phase as cropping, so the tool
 * stays checked throughout.
 */
namespace ImageEditor.Commands
{
    class BeginCropStateWatcher: StateWatcher
    {
        protected override bool IsChecked()
        {
            return (View.CurrentState is ViewStates.Cropping) ||
                (View.CurrentState is ViewStates.DraggingCropBand);
        }
    }
}
