/*
 * Undoable command that replaces a text shape's text. SetContext takes the shape and new text from
 * a SetTextContext and records the current text; Execute and Unexecute swap between the two values
 * and repaint the shape.
 */
using ImageEditor.Shapes;

namespace ImageEditor.Commands
{
    internal class SetText : Command
    {
        private TextBased _shape;
        private string _newText;
        private string _oldText;

        public SetText(View view) : base(view, UndoOptions.AddToStack) { }

        public override void SetContext(ICommandContext context)
        {
            // The context must be a SetTextContext; otherwise `as` yields null and the next line
            // throws.
            var setContext = context as SetTextContext;
            _shape = setContext.Shape;
            _newText = setContext.NewText;
            _oldText = _shape.Text;
        }
        protected override void Execute()
        {
            _shape.Text = _newText;
            _view.Invalidate(_shape);
        }

        protected override void Unexecute()
        {
            _shape.Text = _oldText;
            _view.Invalidate(_shape);
        }
    }
    internal class SetTextContext : ICommandContext
    {
        public TextBased Shape { get; set; }
        public string NewText { get; set; }
    }
}
