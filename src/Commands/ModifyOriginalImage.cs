/*
 * Undoable replacement of the model's original image. Both the context's image and the image
 * current at SetContext time are kept, and execute or undo substitutes one or the other and
 * repaints the view.
 */
using System.Drawing;

namespace ImageEditor.Commands
{
    class ModifyOriginalImage: Command
    {
        Image _old;
        Image _new;

        public ModifyOriginalImage(View view)
            : base(view, UndoOptions.AddToStack)
        { }

        public override void SetContext(ICommandContext context)
        {
            ModifyOriginalImageContext ctx = context as ModifyOriginalImageContext;
            _new = ctx.NewImage;
            _old = _model.OriginalImage;
        }

        protected override void Execute()
        {
            _model.SubstituteOriginalImage(_new);
            _view.Invalidate();
        }

        protected override void Unexecute()
        {
            _model.SubstituteOriginalImage(_old);
            _view.Invalidate();
        }
    }
}
