/*
 * Deletes the current selection, either a shape or a rectangle of background, as an undoable
 * command. SetContext snapshots the selected shape, the selected background rectangle and, for a
 * background selection, the original image, so it must run before Execute. Execute removes the
 * shape and paints the selected area white in a copy of the original image. Unexecute puts back
 * either the shape or the saved image with its selection.
 */
using System.Drawing;
using ImageEditor.Shapes;

namespace ImageEditor.Commands
{
    [StateWatcher(typeof(SelectionNotEmpty))]
    internal class DeleteSelection : Command
    {
        private Shape _selectedShape;
        private Image _originalImage;
        private RectangleF _selectedBackground = RectangleF.Empty;
        public DeleteSelection(View view) : base(view, UndoOptions.AddToStack)
        {
        }

        /// <summary>
        /// The context argument is not read; everything comes from the view, and the original image
        /// is kept only when a background area is selected, since only then is it replaced.
        /// </summary>
        public override void SetContext(ICommandContext context)
        {
            _selectedShape = _view.SelectedShape;
            _selectedBackground = _view.SelectedBackground;
            if (!_selectedBackground.IsEmpty)
            {
                _originalImage = _model.OriginalImage;
            }
        }
        protected override void Execute()
        {
            _model.Shapes.Remove(_selectedShape);
            _view.SelectedShape = null;
            if (!_view.SelectedBackground.IsEmpty)
            {
                // OriginalImageCut paints on a copy, so the image saved in _originalImage stays
                // intact for Unexecute.
                _model.SubstituteOriginalImage(OriginalImageCut(_selectedBackground));
            }
            _view.SelectedBackground = Rectangle.Empty;          
        }
        protected override void Unexecute()
        {
            // A captured shape takes priority; otherwise the background selection and the saved
            // image are restored.
            if (_selectedShape != null)
            {
                _model.Shapes.Add(_selectedShape);
                _view.SelectedShape = _selectedShape;
            }
            else
            {
                _view.SelectedBackground = _selectedBackground;
                _model.SubstituteOriginalImage(_originalImage);
            }
            
        }
        private Image OriginalImageCut(RectangleF rect)
        {
            Image originalImage = new Bitmap(_model.OriginalImage);
            // The selection is in displayed-image scale and is mapped back to original pixels,
            // then moved by the crop's offset. For example, at size 0.5 and uncropped, 10,10,20,20
            // becomes 20,20,40,40.
            rect = _model.ImageQuality.RevertRectangle(rect);
            rect.Offset(_model.Bounds.Location);
            using (var g = Graphics.FromImage(originalImage))
                g.FillRectangle(Brushes.White, rect);
            return originalImage;
        }
    }
}
