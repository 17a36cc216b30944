/*
 * Shows a chosen region of an image, scaled by an optional ImageQuality and recolored with its
 * color matrix. Setting Quality resizes the control to the region's converted size and repaints.
 * Painting stretches the source region, given in pixels, over the whole control.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace ImageEditor.ImageAdjustment {
    internal class ImagePanel : Control {
        RectangleF _bounds;
        ImageQuality _quality;

        public ImagePanel(RectangleF bounds) {
            _bounds = bounds;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public ImageQuality Quality {
            get {
                return _quality;
            }
            set {
                _quality = value;
                // With no quality, the panel takes the region's own size, rounded to whole pixels.
                if (_quality == null)
                    Size = Size.Round(_bounds.Size);
                else
                    Size = Size.Round(_quality.ConvertSize(_bounds.Size));
                Invalidate();
            }
        }

        public System.Drawing.Image Image {
            get;
            set;
        }

        protected override void OnPaint(PaintEventArgs e) {
            using (ImageAttributes attr = new ImageAttributes()) {
                // Without a quality the attributes stay at their defaults, so colors are drawn
                // unchanged.
                if (_quality != null) {                    
                    attr.SetColorMatrix(_quality.ColorMatrix);
                }                
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                e.Graphics.DrawImage(Image, new Rectangle(Point.Empty, Size), 
                    _bounds.X, _bounds.Y, _bounds.Width, _bounds.Height,
                    GraphicsUnit.Pixel, attr);
            }
        }
    }
}
