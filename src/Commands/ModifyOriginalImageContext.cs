/*
 * Carries the replacement image for ModifyOriginalImage.
 */
using System.Drawing;

namespace ImageEditor.Commands
{
    class ModifyOriginalImageContext: ICommandContext
    {
        public Image NewImage { get; set; }
    }
}
