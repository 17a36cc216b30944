/*
 * Undoable command that sets a text shape's text, outline color and fill color together.
 * SetContext reads the target and new values from a SetTextBasedSettingsContext and records the
 * shape's current values; Execute applies the new set, Unexecute restores the recorded set, and
 * both repaint the shape.
 */
using System.Drawing;
using ImageEditor.Shapes;

namespace ImageEditor.Commands
{
    internal class SetTextBasedSettings : Command
    {
        private TextBased _shape;
        private string _newText;
        private string _oldText;
        private Color _newColor;
        private Color _newFillColor;
        private Color _oldColor;
        private Color _oldFillColor;

        public SetTextBasedSettings(View view) : base(view, UndoOptions.AddToStack) { }

        public override void SetContext(ICommandContext context)
        {
            var setContext = context as SetTextBasedSettingsContext;
            _shape = setContext.Shape;
            _newText = setContext.NewText;
            _newColor = setContext.NewColor;
            _newFillColor = setContext.NewFillColor;
            // The old values are read when the context is set, not when Execute runs, so undo
            // restores the state the shape had at that moment.
            _oldText = _shape.Text;
            _oldColor = _shape.Color;
            _oldFillColor = _shape.FillColor;
        }
        protected override void Execute()
        {
            _shape.Text = _newText;
            _shape.Color = _newColor;
            _shape.FillColor = _newFillColor;
            _view.Invalidate(_shape);
        }

        protected override void Unexecute()
        {
            _shape.Text = _oldText;
            _shape.Color = _oldColor;
            _shape.FillColor = _oldFillColor;
            _view.Invalidate(_shape);
        }
    }
    internal class SetTextBasedSettingsContext : ICommandContext
    {
        public TextBased Shape { get; set; }
        public string NewText { get; set; }
        public Color NewColor { get; set; }
        public Color NewFillColor { get; set; }
    }
}
