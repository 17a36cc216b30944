/*
 * Puts the view into the shape-creation state for shape type T, and supplies a watcher bound to T
 * so that each closed generic command type gets its own checked state.
 */
using ImageEditor.Shapes;

namespace ImageEditor.Commands
{
    class BeginCreateShape<T>: Command where T:Shape,new()
    {
        public BeginCreateShape(View view)
            : base(view, UndoOptions.DontAddToStack)
        { }

        [WatcherFactory]
        public static StateWatcher CreateStateWatcher()
        {
            return new BeginCreateShapeWatcher(typeof(T));
        }

        protected override void Execute()
        {
            _view.CurrentState = new ViewStates.CreatingShape(_view, typeof(T));
        }
    }
}
