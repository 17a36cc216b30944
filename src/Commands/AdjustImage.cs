/*
 * Changes the model's image quality as an undoable command while keeping shapes and the view's
 * background selection aligned with the image. SetContext must run before Execute. It snapshots
 * each shape's bounds and the selection under the current quality, and works out where they fall
 * under the requested quality. Execute and Unexecute apply one snapshot or the other through
 * ChangeImageQuality, so undo restores the exact earlier rectangles instead of converting them
 * back.
 */
using System.Collections.Generic;
using ImageEditor.Shapes;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ImageEditor.Commands
{
    class AdjustImage : Command
    {
        public AdjustImage(View view)
            : base(view, UndoOptions.AddToStack)
        {

        }
        ImageAdjustment.ImageQuality _new;
        ImageAdjustment.ImageQuality _old;
        RectangleF _newBackgroundSelection;
        RectangleF _oldBackgroundSelection;

        Dictionary<Shape, RectangleF> _newShapeBounds =
            new Dictionary<Shape, RectangleF>();

        Dictionary<Shape, RectangleF> _oldShapeBounds =
            new Dictionary<Shape, RectangleF>();

        /// <summary>
        /// Maps a rectangle from the current quality's coordinates to the new quality's:
        /// RevertRectangle on the old quality, then ConvertRectangle on the new one.
        /// </summary>
        public RectangleF RectangleOldToNew(
            RectangleF rectangle)
        {
            RectangleF unadjusted = _old.RevertRectangle(rectangle);
            return _new.ConvertRectangle(unadjusted);

        }
        public override void SetContext(ICommandContext context)
        {
            // A context of any other type makes c null, so reading c.Quality throws.
            AdjustImageContext c = 
                context as AdjustImageContext;
            _old = _model.ImageQuality;
            _new = c.Quality;

            // The dictionaries are never cleared and Add rejects a repeated shape, so each
            // instance takes only one context.
            foreach (Shape shape in _model.Shapes)
            {
                _oldShapeBounds.Add(shape,shape.Bounds);
                _newShapeBounds.Add(shape, 
                    RectangleOldToNew(shape.Bounds));
            }
            _oldBackgroundSelection = _view.SelectedBackground;
            _newBackgroundSelection = RectangleOldToNew(
                _view.SelectedBackground);

        }
        
        private void
            ChangeImageQuality(ImageAdjustment.ImageQuality quality,
            IDictionary<Shape,RectangleF> shapesBounds,
            RectangleF backgroundSelection
            )
        {
            foreach (KeyValuePair<Shape, RectangleF> p in 
                shapesBounds)
            {
                p.Key.Bounds = p.Value;
            }
            // Quality is set before the view is sized so that _model.Image.Size reflects the
            // adjusted image.
            _model.ImageQuality = quality;
            _view.Size = _model.Image.Size;
            _view.SelectedBackground = backgroundSelection;
            _view.Invalidate();
            
        }
        protected override void Execute()
        {
            ChangeImageQuality(_new,_newShapeBounds,
                _newBackgroundSelection);
            
        }
        protected override void Unexecute()
        {
            ChangeImageQuality(_old,_oldShapeBounds,
                _oldBackgroundSelection);
        }
    }
    class AdjustImageContext : ICommandContext
    {
        public ImageAdjustment.ImageQuality Quality
        {
            get;
            set;
        }
    }
}
