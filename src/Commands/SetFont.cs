/*
 * Undoable font change on a text shape. The font in place at SetContext time is kept for undo, and
 * execute or undo assigns one font or the other and repaints the shape.
 */
using ImageEditor.Shapes;
using System.Drawing;

namespace ImageEditor.Commands
{
    class SetFont: Command
    {
        TextBased _shape;
        Font _newFont;
        Font _oldFont;

        public SetFont(View view)
            :base(view, UndoOptions.AddToStack)
        { }

        public override void SetContext(ICommandContext context)
        {
            SetFontContext ctx = context as SetFontContext;
            _shape = ctx.Shape;
            _newFont = ctx.NewFont;
            _oldFont = _shape.Font;
        }

        protected override void Execute()
        {
            _shape.Font = _newFont;
            _view.Invalidate(_shape);
        }

        protected override void Unexecute()
        {
            _shape.Font = _oldFont;
            _view.Invalidate(_shape);
        }
    }
}
