/*
 * Builds a shape from the clipboard and adds it through CreateShape. The editor's own shape format
 * is preferred; otherwise the picture is wrapped in an ImageShape sized to it.
 */
using ImageEditor.Shapes;

namespace ImageEditor.Commands
{
    [StateWatcher(typeof(AcceptableDataInClipboard))]
    class ClipboardPaste: Command
    {
        public ClipboardPaste(View view) : base(view, UndoOptions.DontAddToStack)
        { }

        protected override void Execute()
        {
            CreateShapeContext ctx = new CreateShapeContext();
            if (System.Windows.Forms.Clipboard.ContainsData("BasicImageEditor Shape"))
            {
                // If the stored object is not a Shape, the cast leaves the context's shape null.
                ctx.Shape = System.Windows.Forms.Clipboard.GetData("BasicImageEditor Shape") as Shape;
            }
            else
            {
                //the clipboard only contains a picture
                ctx.Shape = new ImageShape(System.Windows.Forms.Clipboard.GetImage());
            }

            _view.Controller.Execute(typeof(CreateShape), ctx);
        }
    }
}
