/*
 * Switches the view into its cropping state; the paired watcher marks the command checked while
 * cropping is in progress.
 */
namespace ImageEditor.Commands
{
    [StateWatcher(typeof(BeginCropStateWatcher))]
    class BeginCrop: Command
    {
        public BeginCrop(View view)
            : base(view, UndoOptions.DontAddToStack)
        { }

        protected override void Execute()
        {
            _view.CurrentState = new ViewStates.Cropping(_view);
        }
    }
}
