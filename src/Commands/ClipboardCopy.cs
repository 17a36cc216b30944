/*
 * Copies the selection to the clipboard, and a selected shape wins over a selected background
 * region; with neither, nothing is written. A shape goes into one data object twice: as a clone
 * under the editor's private format, for pasting back as a shape, and as a bitmap so that other
 * programs can paste it as a picture.
 */
using ImageEditor.Shapes;

namespace ImageEditor.Commands
{
    [StateWatcher(typeof(SelectionNotEmpty))]
    class ClipboardCopy: Command
    {
        public ClipboardCopy(View view) 
            : base(view, UndoOptions.DontAddToStack)
        { }

        protected override void Execute()
        {
            if (_view.SelectedShape != null)
            {
                CopySelectedShape();
            }
            else
            {
                if (!(_view.SelectedBackground.IsEmpty))
                {
                    CopySelectedBackground();
                }
            }
        }

        void CopySelectedShape()
        {
            System.Windows.Forms.DataObject data = new System.Windows.Forms.DataObject();
            data.SetData("BasicImageEditor Shape", _view.SelectedShape.Clone());
            data.SetImage(ToImage(_view.SelectedShape));
            System.Windows.Forms.Clipboard.SetDataObject(data);
        }

        void CopySelectedBackground()
        {
            System.Windows.Forms.Clipboard.SetImage(_view.GetCompositeImage(System.Drawing.Rectangle.Round(_view.SelectedBackground)));
        }

        System.Drawing.Image ToImage(Shape shape)
        {
            // The bitmap has the shape's size rounded to whole pixels and is drawn at the origin;
            // for example a size of 40.4 by 19.6 gives a 40 by 20 image.
            System.Drawing.Rectangle graphLocation = new System.Drawing.Rectangle(System.Drawing.Point.Empty, System.Drawing.Size.Round(shape.Size));
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(graphLocation.Width, graphLocation.Height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            {
                // The white fill gives the copied picture an opaque background.
                g.FillRectangle(System.Drawing.Brushes.White, graphLocation);
                shape.PaintAt(g, graphLocation);
            }

            return bitmap;
        }

    }

}
