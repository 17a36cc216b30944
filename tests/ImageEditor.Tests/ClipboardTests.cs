/*
 * Checks, through the Editor helper, that the clipboard, undo and redo commands change the model
 * and their enabled state as the menu would show. Each test opens a fresh editor on a blue picture
 * and reads enablement from the command's watcher after an update.
 */
using System.Linq;
using System.Windows.Forms;
using ImageEditor.Commands;
using ImageEditor.Shapes;
using Xunit;

namespace ImageEditor.Tests
{
    public class ClipboardTests
    {
        [Fact]
        public void ACopiedShapePastesAsASelectedCopyAndCutRemovesIt()
        {
            using (Editor editor = new Editor())
            {
                // Cleared first, so Paste starts disabled whatever an earlier test or program left
                // on the system clipboard.
                Clipboard.Clear();
                Assert.False(editor.Enabled(typeof(ClipboardPaste)));
                Assert.False(editor.Enabled(typeof(ClipboardCopy)));
                Text text = editor.Add<Text>(20, 20, 100, 40);
                text.Text = "copied";

                editor.Execute(typeof(ClipboardCopy));
                Assert.True(editor.Enabled(typeof(ClipboardPaste)));
                editor.Execute(typeof(ClipboardPaste));
                Text copy = Assert.IsType<Text>(editor.View.SelectedShape);
                Assert.NotSame(text, copy);
                // The pasted copy has the same text and the same bounds, with no offset.
                Assert.Equal(new object[] { "copied", text.Bounds }, new object[] { copy.Text, copy.Bounds });
                Assert.Equal(2, editor.Model.Shapes.Count);

                editor.Execute(typeof(ClipboardCut));
                // Cut takes the pasted copy away, leaving only the original.
                Assert.Equal(new[] { text }, editor.Model.Shapes.ToArray());
                // Undo of the cut brings the copy back.
                editor.Execute(typeof(Undo));
                Assert.Equal(2, editor.Model.Shapes.Count);
            }
        }

        [Fact]
        public void UndoAndRedoAreEnabledOnlyWithAStepOnTheirStack()
        {
            using (Editor editor = new Editor())
            {
                Assert.False(editor.Enabled(typeof(Undo)));
                Assert.False(editor.Enabled(typeof(Redo)));
                editor.Add<RectangleShape>(20, 20, 50, 50);
                Assert.True(editor.Enabled(typeof(Undo)));
                editor.Execute(typeof(Undo));
                Assert.False(editor.Enabled(typeof(Undo)));
                Assert.True(editor.Enabled(typeof(Redo)));
                editor.Execute(typeof(Redo));
                Assert.Single(editor.Model.Shapes);

                // A new step after an undo leaves nothing to redo.
                editor.Execute(typeof(Undo));
                // Adding a shape after the undo is the new step that empties the redo stack.
                editor.Add<EllipseShape>(20, 20, 50, 50);
                Assert.False(editor.Enabled(typeof(Redo)));
                // A disabled command does not run.
                editor.Execute(typeof(Redo));
                Assert.IsType<EllipseShape>(editor.Model.Shapes.Single());
            }
        }
    }
}
