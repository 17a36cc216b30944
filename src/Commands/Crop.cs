/*
 * Undoable crop that changes the model's bounds over the original image and shifts every shape so
 * it stays over the same picture content. Execute and undo share one routine, called with the new
 * or the old bounds.
 */
using System.Drawing;

namespace ImageEditor.Commands
{
    class Crop: Command
    {
        RectangleF _oldBounds;
        RectangleF _newBounds;

        public Crop(View view)
            : base(view, UndoOptions.AddToStack)
        { }

        public override void SetContext(ICommandContext context)
        {
            CropContext ctx = context as CropContext;
            _oldBounds = _model.Bounds;
            // The restriction is in displayed pixels relative to the current crop, so it is
            // converted to original pixels and then offset by the old origin; for example an old
            // origin of (100, 50) and a converted restriction at (10, 20) give new bounds at (110,
            // 70).
            _newBounds = _model.ImageQuality.RevertRectangle(ctx.Restriction);
            _newBounds.Offset(_oldBounds.Location);
        }

        void SetBounds(RectangleF bounds)
        {
            // The bounds are in original pixels and the shapes in displayed ones.
            float size = _model.ImageQuality.Size;
            // This must be read before the model bounds change. With a quality size of 0.5, moving
            // bounds X from 100 to 110 gives a delta X of -5, so the shapes move 5 displayed
            // pixels left.
            PointF delta = new PointF((_model.Bounds.X - bounds.X) * size, (_model.Bounds.Y - bounds.Y) * size);

            //correct shapes' position
            foreach (Shapes.Shape s in _model.Shapes)
            {
                PointF loc = s.Location;
                loc.X += delta.X;
                loc.Y += delta.Y;
                s.Location = loc;
            }

            //set the new bounds
            _model.Bounds = bounds;
            _view.Size = _model.Image.Size;
            _view.Invalidate();

        }

        protected override void Execute()
        {
            SetBounds(_newBounds);
        }

        protected override void Unexecute()
        {
            SetBounds(_oldBounds);
        }
    }
}
