/*
 * Carries the target text shape and its new font for SetFont.
 */
using System.Drawing;
using ImageEditor.Shapes;

namespace ImageEditor.Commands
{
    class SetFontContext: ICommandContext
    {
        public TextBased Shape { get; set; }
        public Font NewFont { get; set; }
    }
}
