namespace ImageEditor.Commands
{
    [StateWatcher(typeof(SelectionNotEmpty))]
    class ClipboardCut : Command
    {
        public ClipboardCut(View view)
            :base(view, UndoOptions.DontAddToStack)
        { }

        /// <summary>
        /// Both steps run through the controller, each under its own enable check, and the copy
        /// runs first while the selection still exists; the cut itself adds nothing to the undo
        /// stacks.
        /// </summary>
        protected override void Execute()
        {
            _view.Controller.Execute(typeof(ClipboardCopy));
            _view.Controller.Execute(typeof(DeleteSelection));
        }
    }
}
