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
            _newBounds = _model.ImageQuality.RevertRectangle(ctx.Restriction);
            _newBounds.Offset(_oldBounds.Location);
        }

        void SetBounds(RectangleF bounds)
        {
            PointF delta = new PointF(_model.Bounds.X - bounds.X, _model.Bounds.Y - bounds.Y);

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
            _view.Size = Size.Round(bounds.Size);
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
