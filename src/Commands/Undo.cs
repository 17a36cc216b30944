/*
 * Undo and Redo commands pass the request to the view's controller and are kept off the undo stack
 * themselves. Each is enabled by a watcher that checks whether the matching stack is empty.
 */
namespace ImageEditor.Commands
{
    [StateWatcher(typeof(UndoStateWatcher))]
    class Undo : Command
    {
        public Undo(View view)
            : base(view,UndoOptions.DontAddToStack)
        {
        }
        protected override void Execute()
        {
            _view.Controller.Undo();
        }
    }

    [StateWatcher(typeof(RedoStateWatcher))]
    class Redo : Command
    {
        public Redo(View view)
            : base(view,UndoOptions.DontAddToStack)
        {
        }
        protected override void Execute()
        {
            _view.Controller.Redo();
        }
    }

}
