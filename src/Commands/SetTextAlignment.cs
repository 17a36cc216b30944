/*
 * Sets a text shape's alignment and restores it on undo. The old value is captured in SetContext,
 * when the request is made, so SetContext must come before Execute and Unexecute returns the shape
 * to what it was before.
 */
using ImageEditor.Shapes;

namespace ImageEditor.Commands {
    internal class SetTextAlignment : Command {
        private TextBased _shape;
        private TextBased.TextAlignment _newAlignment;
        private TextBased.TextAlignment _oldAlignment;

        public SetTextAlignment(View view) : base(view, UndoOptions.AddToStack) {
        }

        #region Command Members

        public override void SetContext(ICommandContext context) {
            TextAlignmentContext ctx = context as TextAlignmentContext;
            _shape = ctx.Shape;
            _newAlignment = ctx.Alignment;
            _oldAlignment = _shape.Alignment;
        }

        protected override void Execute() {
            _shape.Alignment = _newAlignment;
            // Repaints after each change so the text is shown with its new alignment.
            _view.Invalidate(_shape);
        }

        protected override void Unexecute() {
            _shape.Alignment = _oldAlignment;
            _view.Invalidate(_shape);
        }

        #endregion
    }

    internal class TextAlignmentContext : ICommandContext {

        public TextBased Shape {
            get;
            set;
        }

        public TextBased.TextAlignment Alignment {
            get;
            set;
        }
    }
}
