using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using ImageEditor.Shapes;

namespace ImageEditor.Shapes
{
    /// <summary>

    /// Base class for shapes that display text.

    /// </summary>

    [Serializable]
    internal abstract class TextBased : Shape
    {
        /// <summary>
        /// Maps to StringFormat alignment in PaintText: Left to Near, Center to Center, Right to
        /// Far.
        /// </summary>
        public enum TextAlignment { Left, Center, Right };

        public TextBased()
        {
            this.Text = string.Empty;
            // Every new text shape starts with a 20-point Arial font, white fill, black outline
            // and left alignment.
            this.Font = new Font("Arial", 20.0f);
            this.FillColor = Color.White;
            this.Color = Color.Black;
            this.Alignment = TextAlignment.Left;
        }

        /// <summary>

        /// The note's text.

        /// </summary>

        public string Text { get; set; }


        /// <summary>

        /// The font used to draw the text.

        /// </summary>

        public Font Font { get; set; }


        /// <summary>

        /// The color used to fill the shape.

        /// </summary>

        public Color FillColor { get; set; }

        /// <summary>
        /// Each derived shape defines where its text sits inside its own bounds.
        /// </summary>
        public abstract RectangleF TextRectangle { get; }

        /// <summary>

        /// The horizontal alignment of the text.

        /// </summary>

        public TextAlignment Alignment { get; set; }


        /// <summary>

        /// Paint the text using current settings.

        /// </summary>

        /// <remarks>

        /// This can be used by derived classes to paint the text.

        /// </remarks>

        /// <param name="g">The Graphics to paint to.</param>

        /// <param name="bounds">The rectangle to confine the text to.</param>

        protected void PaintText(Graphics g, RectangleF bounds)
        {
            using (StringFormat sf = new StringFormat())
            {
                switch (this.Alignment)
                {
                    case TextAlignment.Left:
                        sf.Alignment = StringAlignment.Near;
                        break;
                    case TextAlignment.Center:
                        sf.Alignment = StringAlignment.Center;
                        break;
                    case TextAlignment.Right:
                        sf.Alignment = StringAlignment.Far;
                        break;
                }
                // Vertical centring is fixed; only horizontal alignment follows the Alignment
                // property.
                sf.LineAlignment = StringAlignment.Center;
                // Text that does not fit is cut at a word boundary and ends with an ellipsis.
                sf.Trimming = StringTrimming.EllipsisWord;
                // The brush uses the outline colour, so text and outline are always drawn in the
                // same colour.
                using (SolidBrush brush = new SolidBrush(this.Color))
                {
                    g.DrawString(this.Text, this.Font, brush, bounds, sf);
                }
            }
        }
    }
}
