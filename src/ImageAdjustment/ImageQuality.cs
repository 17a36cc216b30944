/*
 * Holds brightness, contrast, saturation and a scale factor. The first three become a GDI+
 * ColorMatrix for drawing the image, and the scale maps sizes and rectangles between original
 * pixels and the displayed image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ImageEditor.ImageAdjustment
{
    public class ImageQuality
    {
        /// <summary>
        /// Per-channel weights used to mix toward grey as saturation drops below 1; they sum to 1.
        /// </summary>
        private const float LumR = 0.3086f;
        private const float LumG = 0.6094f;
        private const float LumB = 0.0820f;
        /// <summary>
        /// A new instance on every call, so callers can change the result without affecting each
        /// other; these values leave the image unchanged.
        /// </summary>
        public static ImageQuality DefaultQuality
        {
            get { return new ImageQuality(0, 1, 1, 1); }
        }
        public ImageQuality Clone()
        {
            return new ImageQuality(Brightness, Contrast, Saturation, Size);
        }
        public ImageQuality(float brightness, float contrast, float saturation, float size)
        {
            Brightness = brightness;
            Contrast = contrast;
            Saturation = saturation;
            Size = size;
        }
        public float Brightness { get; set; }
        public float Contrast { get; set; }
        public float Saturation { get; set; }
        public float Size { get; set; }
        public ColorMatrix ColorMatrix
        {
            get
            {
                // The getter clamps the stored properties in place: brightness to -1..1, and
                // contrast and saturation to at least 0.
                if (Brightness < -1)
                    Brightness = -1;
                if (Brightness > 1)
                    Brightness = 1;
                if (Contrast < 0)
                    Contrast = 0;
                if (Saturation < 0)
                    Saturation = 0;

                // m is the offset in the matrix's translation row: it centres contrast around
                // mid-grey and adds brightness. With brightness 0, contrast 1 and saturation 1, m
                // and mr, mg, mb are 0 and rsf, gsf, bsf are 1, giving the identity matrix.
                float m = (1f - Contrast) / 2f + Brightness;
                float mr = (1f - Saturation) * (LumR) * Contrast;
                float mg = (1f - Saturation) * (LumG) * Contrast;
                float mb = (1f - Saturation) * (LumB) * Contrast;

                float rsf = mr + (Saturation * Contrast);
                float gsf = mg + (Saturation * Contrast);
                float bsf = mb + (Saturation * Contrast);

                return new ColorMatrix(new float[][]{
                    new float[] {rsf, mr, mr, 0, 0},
                    new float[] {mg, gsf, mg, 0, 0},
                    new float[] {mb, mb, bsf, 0, 0},
                    new float[] {0, 0, 0, 1 , 0},
                    new float[] {m, m, m, 0, 1}
                });
            }
        }
        /// <summary>
        /// Each side is truncated to a whole number and kept at least 1, e.g. 3 wide at size 0.25
        /// gives 0.75, truncated to 0, then raised to 1.
        /// </summary>
        public SizeF ConvertSize(SizeF size)
        {
            return new SizeF(Math.Max((int)(size.Width * Size), 1), Math.Max((int)(size.Height * Size), 1));
        }
        public SizeF RevertSize(SizeF size)
        {
            return new Size((int)(size.Width / Size), (int)(size.Height / Size));
        }
        public RectangleF ConvertRectangle(RectangleF rect)
        {
            return new RectangleF(rect.X * Size,
                                  rect.Y * Size,
                                  Math.Max(rect.Width * Size, 1),
                                  Math.Max(rect.Height * Size, 1));
        }
        public RectangleF RevertRectangle(RectangleF rect)
        {
            // A zero scale returns an empty rectangle instead of dividing by zero.
            if (Size == 0)
                return RectangleF.Empty;
            return new RectangleF(rect.X / Size,
                                  rect.Y / Size,
                                  rect.Width / Size,
                                  rect.Height / Size);
        }    
    }
}
