/*
 * Holds the edited image, its shapes and a file name. The original image stays as loaded or
 * substituted, and a separate current image is recomposed from it whenever the image, quality or
 * bounds change. Recomposing draws the Bounds region of the original into a bitmap scaled by the
 * quality's Size, passing each pixel through the quality's color matrix.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using ImageEditor.ImageAdjustment;
using ImageEditor.Shapes;

namespace ImageEditor
{
    internal class Model
    {
        private RectangleF _bounds;
        private Image _originalImage;
        private Image _currentImage;
        private ImageQuality _currentQuality = ImageQuality.DefaultQuality;
        private LinkedList<Shape> _shapes = new LinkedList<Shape>();

        public Model(Image image)
        {
            Image = image;
            ComposeCurrentImage();
            FileName = null;
        }
        public Image Image
        {
            get { return _currentImage; }
            set
            {
                // A new image resets quality to default and bounds to the whole image, dropping
                // any earlier crop.
                _originalImage = _currentImage = value;
                _currentQuality = ImageQuality.DefaultQuality;
                // For null, bounds become empty and ComposeCurrentImage returns early, so the
                // current image stays null.
                if( _originalImage == null )
                    _bounds = Rectangle.Empty;
                else
                    _bounds = new Rectangle(0, 0, _originalImage.Width, _originalImage.Height);
                ComposeCurrentImage();
            }
        }

        public Image OriginalImage
        {
            get { return _originalImage; }
        }

        public ImageQuality ImageQuality
        {
            get { return _currentQuality; }
            set
            {
                _currentQuality = value;
                ComposeCurrentImage();
            }
        }

        public RectangleF Bounds
        {
            get { return _bounds; }
            set{
                _bounds = value;
                ComposeCurrentImage();
            }
        }

        private void ComposeCurrentImage()
        {
            if( _originalImage == null )
                return;
            // The bitmap size is the bounds scaled down or up, e.g. bounds 400x300 at Size 0.5
            // give a 200x150 bitmap.
            var newBounds = new Rectangle(Point.Empty, Size.Round(_currentQuality.ConvertSize(_bounds.Size)));
            _currentImage = new Bitmap(newBounds.Width, newBounds.Height);
            using(var attributes = new ImageAttributes())
            using(var g = Graphics.FromImage(_currentImage))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                attributes.SetColorMatrix(_currentQuality.ColorMatrix);
                // The source rectangle is Bounds in original pixels, so cropping, scaling and
                // color adjustment happen in this one draw.
                g.DrawImage(_originalImage, newBounds, _bounds.X, _bounds.Y, _bounds.Width, _bounds.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        public ICollection<Shape> Shapes
        {
            get { return _shapes; }
        }

        public string FileName
        {
            get;
            set;
        }

        public void Clear()
        {
            Image = null;
            _shapes.Clear();
            FileName = null;
        }

        /// <summary>
        /// Unlike the Image setter, this keeps the current quality and bounds, so the new image is
        /// cropped and adjusted the same way.
        /// </summary>
        public void SubstituteOriginalImage(Image image)
        {
            _originalImage = image;
            ComposeCurrentImage();
        }
    }
}
