/*
 * Covers opening, saving and the title bar. Each test builds an Editor, which opens a new 300 by
 * 200 blue PNG, then checks the window, model and controller.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImageEditor.Commands;
using ImageEditor.Shapes;
using Xunit;

namespace ImageEditor.Tests
{
    public class FileTests
    {
        [Fact]
        public void StartShowsThePictureAndWithoutOneEnablesNothing()
        {
            using (Editor editor = new Editor())
            {
                // A clean picture shows the name with no "*", then " - Image Editor".
                Assert.Equal(Path.GetFileName(editor.FileName) + " - Image Editor", editor.Form.Text);
                Assert.True(editor.View.Visible);
                Assert.Equal(new Size(300, 200), editor.View.Size);
                Assert.True(editor.Enabled(typeof(BeginCrop)));
            }
            // A form with no file skips Open, so the view stays hidden and even the shape tools
            // are disabled.
            using (MainForm form = new MainForm(null))
            {
                View view = form.Controls.OfType<Panel>().Single().Controls.OfType<View>().Single();
                Assert.False(view.Visible);
                StateWatcher watcher = view.Controller.GetWatcher(typeof(BeginCreateShape<RectangleShape>));
                watcher.Update();
                Assert.False(watcher.Enabled);
            }
        }

        [Fact]
        public void OpenStartsShapesHistoryAndSelectionAfresh()
        {
            using (Editor editor = new Editor())
            {
                editor.Add<RectangleShape>(10, 10, 50, 50);
                string other = Editor.NewPicture(".png", 120, 80);
                editor.Form.Open(other);

                Assert.Empty(editor.Model.Shapes);
                Assert.Null(editor.View.SelectedShape);
                Assert.True(editor.Controller.IsUndoStackEmpty());
                Assert.False(editor.Controller.Dirty);
                Assert.Equal(new Size(120, 80), editor.View.Size);
                Assert.Equal(other, editor.Model.FileName);
                // The file is not left locked: it can be deleted at once.
                File.Delete(other);
            }
        }

        [Fact]
        public void SaveWritesThePictureWithItsShapesInTheExtensionsFormat()
        {
            using (Editor editor = new Editor())
            {
                editor.Add<RectangleShape>(50, 50, 100, 60);
                // Scrolled, so that the view no longer sits at its panel's origin.
                editor.Form.ClientSize = new Size(150, 120);
                editor.View.Parent.Focus();
                ((Panel)editor.View.Parent).AutoScrollPosition = new Point(100, 80);
                // The save must ignore this scroll offset: full 300 by 200, with the rectangle at
                // its picture position.
                Assert.NotEqual(Point.Empty, editor.View.Location);
                string saved = Path.ChangeExtension(editor.FileName, ".bmp");
                editor.Form.Save(saved);

                using (Bitmap image = new Bitmap(saved))
                {
                    Assert.Equal(ImageFormat.Bmp.Guid, image.RawFormat.Guid);
                    Assert.Equal(new Size(300, 200), image.Size);
                    // (50, 80) lies on the left edge of the rectangle at 50,50 sized 100 by 60,
                    // drawn in Firebrick.
                    Assert.Equal(Color.Firebrick.ToArgb(), image.GetPixel(50, 80).ToArgb());
                    // (250, 150) is outside the rectangle, which spans x 50 to 150 and y 50 to
                    // 110, so it keeps the blue background.
                    Assert.Equal(Editor.Blue.ToArgb(), image.GetPixel(250, 150).ToArgb());
                }
                Assert.DoesNotContain("*", editor.Form.Text);
                File.Delete(saved);
            }
        }

        [Fact]
        public void TheUnsavedMarkFollowsUndoRedoAndSave()
        {
            using (Editor editor = new Editor())
            {
                editor.Add<EllipseShape>(10, 10, 50, 50);
                Assert.Contains("*", editor.Form.Text);
                editor.Execute(typeof(Undo));
                Assert.DoesNotContain("*", editor.Form.Text);
                editor.Execute(typeof(Redo));
                // Redo makes the picture differ from the saved file again.
                Assert.True(editor.Controller.Dirty);

                editor.Form.Save(editor.FileName);
                Assert.False(editor.Controller.Dirty);
                // Undoing past the saved state leaves the picture unsaved again.
                editor.Execute(typeof(Undo));
                Assert.True(editor.Controller.Dirty);
                Assert.Contains("*", editor.Form.Text);
            }
        }

        [Fact]
        public void EachModeShowsItsHintInTheStatusBar()
        {
            using (Editor editor = new Editor())
            {
                editor.Execute(typeof(BeginCrop));
                ToolStripStatusLabel label = (ToolStripStatusLabel)editor.Form.Controls.OfType<StatusStrip>().Single().Items[0];
                // The crop state's hint reaches the label that MainForm gave to the view.
                Assert.Equal("Press left button, and drag to crop the image", label.Text);
                editor.Execute(typeof(SelectionTool));
                // The selection tool shows an empty hint.
                Assert.Equal("", label.Text);
            }
        }
    }
}
