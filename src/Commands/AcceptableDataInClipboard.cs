/*
 * Enables the paste command only while the system clipboard holds either this editor's own shape
 * format or any image.
 */
using ImageEditor.Shapes;

namespace ImageEditor.Commands
{
    class AcceptableDataInClipboard: StateWatcher
    {
        public static bool CanPaste
        {
            get
            {
                // The format name must match the one ClipboardCopy writes and ClipboardPaste
                // reads.
                return System.Windows.Forms.Clipboard.ContainsData("BasicImageEditor Shape")
                    || System.Windows.Forms.Clipboard.ContainsImage();
            }
        }

        protected override bool IsEnabled()
        {
            return CanPaste;
        }
    }
}
