/*
 * Serializable shape that draws a bitmap stretched to its bounds, or a thick outline in its color
 * while it has no image. Its size and default size follow the image.
 */
using System;
using System.Drawing;

namespace ImageEditor.Shapes
{
    [Serializable]
    class ImageShape: Shape
    {
        Image _image;

        public ImageShape()
        { }

        public ImageShape(Image image)
        {
            Image = image;
        }

        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;

                // Assigning null keeps the current size.
                if (_image != null)
                {
                    Size = _image.Size;
                }
            }
        }

        public override void PaintAt(Graphics g, RectangleF bounds)
        {
            if (_image == null)
            {
                // Without an image, a 4-wide outline in the shape's color marks the bounds.
                using (Pen pen = new Pen(Color, 4))
                {
                    g.DrawRectangle(pen, Rectangle.Round(bounds));
                }
                return;
            }

            g.DrawImage(_image, bounds);
        }

        public override SizeF DefaultSize
        {
            get
            {
                if (_image != null)
                {
                    return _image.Size;
                }

                return base.DefaultSize;
            }
        }
    }

}
