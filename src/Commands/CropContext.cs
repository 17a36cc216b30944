/*
 * Carries the crop rectangle to Crop, taken in whole pixels and stored as a floating-point
 * rectangle.
 */
using System.Drawing;

namespace ImageEditor.Commands
{
    class CropContext: ICommandContext
    {
        public CropContext(Rectangle rect)
        {
            Restriction = rect;
        }

        public RectangleF Restriction { get; set; }
    }
}
