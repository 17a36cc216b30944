/*
 * Recolors a single shape as an undoable command, keeping the previous color so that Unexecute can
 * restore it.
 */
using System.Drawing; 
using ImageEditor.Shapes;

namespace ImageEditor.Commands
{
    class SetColor:Command
    {
        Shape _shape;

        Color _newColor;
        Color _oldColor;

        protected override void Execute()
        {
            _shape.Color = _newColor;
            // One invalidation is enough, because a color change leaves the shape's covered area
            // the same.
            _view.Invalidate(_shape);
        }
        protected override void Unexecute()
        {
            _shape.Color = _oldColor;
            _view.Invalidate(_shape);
        }

        public SetColor(View view):base(view,UndoOptions.AddToStack)
        {
        }
        public override void SetContext(ICommandContext context)
        {
            SetColorContext colorContext = 
                context as SetColorContext;
            _shape = colorContext.Shape;
            _newColor = colorContext.NewColor;
            // The old color is read when the context is set, not when Execute runs.
            _oldColor = _shape.Color;
        }
    }
    class SetColorContext : ICommandContext
    {
        public Shape Shape
        {
            get;
            set;
        }
        public Color NewColor
        {
            get;
            set;
        }
    }
}
