/*
 * Tests text handling: the stored text list and its dialog, in-place editing, keyboard handling,
 * and the text, colour, font and alignment commands. The first test points the global
 * CurrentOptions at a temporary file and restores them in a finally block. It runs TextValues and
 * TextValuesDialog against that file, including while a named system mutex is held by another
 * thread. The remaining tests drive an Editor and check that each change is one Undo step.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ImageEditor.Commands;
using ImageEditor.Options;
using ImageEditor.Shapes;
using Xunit;

namespace ImageEditor.Tests
{
    public class TextTests
    {
        [Fact]
        public void StoredTextsGoThroughTheOptionsFileAndTheDialogOffersThem()
        {
            // CurrentOptions is a shared singleton, so its two settings are saved here and
            // restored in the finally block, keeping them from leaking into other tests.
            CurrentOptions options = CurrentOptions.Instance;
            bool useDefault = options.UseDefaultTextValuesFile;
            string file = options.TextValuesFile;
            string temporary = Path.GetTempFileName();
            try
            {
                options.UseDefaultTextValuesFile = false;
                options.TextValuesFile = temporary;
                using (TextValues values = new TextValues())
                {
                    // The second value's special characters must survive the write and read back
                    // unchanged.
                    values.WriteTextValues(new[] { "first", "second <&>" });
                    Assert.Equal(new[] { "first", "second <&>" }, values.ReadTextValues());
                }
                using (TextValuesDialog dialog = new TextValuesDialog())
                {
                    // The dialog must offer exactly one ComboBox, and it must be filled from the
                    // file just written.
                    ComboBox texts = dialog.Controls.OfType<ComboBox>().Single();
                    Assert.Equal(new object[] { "first", "second <&>" }, texts.Items.Cast<object>());
                    // OK adds a new text once.
                    dialog.Show();
                    dialog.UserText = "third";
                    dialog.AcceptButton.PerformClick();
                    // The second OK click must not add the text again, as the later read shows
                    // only one "third".
                    dialog.AcceptButton.PerformClick();
                }
                using (TextValues values = new TextValues())
                {
                    Assert.Equal(new[] { "first", "second <&>", "third" }, values.ReadTextValues());
                }
                // Held elsewhere past the five seconds' wait, the file is left alone and nothing throws.
                const string lockName = "Global\\BasicImageEditor{E0D6C0DA-5FB0-453d-9F58-4F88DCA20A84}";
                // held tells the test that the other thread owns the mutex, and done tells that
                // thread to let go. A mutex can only be released by the thread that owns it, so
                // acquiring and releasing both happen on holder.
                ManualResetEvent held = new ManualResetEvent(false), done = new ManualResetEvent(false);
                Thread holder = new Thread(() =>
                {
                    using (Mutex other = new Mutex(false, lockName))
                    {
                        other.WaitOne();
                        held.Set();
                        done.WaitOne();
                        other.ReleaseMutex();
                    }
                });
                holder.Start();
                held.WaitOne();
                try
                {
                    using (TextValues values = new TextValues())
                    {
                        // This write must neither change the file nor throw; the read at the end
                        // proves the file still holds the three earlier values.
                        values.WriteTextValues(new[] { "unlocked" });
                    }
                }
                finally
                {
                    done.Set();
                    // Joining waits until the holder has released and disposed its mutex before
                    // the next step reuses the name.
                    holder.Join();
                }
                // Left held by a holder that ended, the lock passes on.
                Thread ended = new Thread(() => new Mutex(false, lockName).WaitOne());
                ended.Start();
                ended.Join();
                using (TextValues values = new TextValues())
                {
                    Assert.Equal(new[] { "first", "second <&>", "third" }, values.ReadTextValues());
                }
            }
            finally
            {
                options.UseDefaultTextValuesFile = useDefault;
                options.TextValuesFile = file;
                // Deletion happens only after the options point back at the original file.
                File.Delete(temporary);
            }
        }

        [Fact]
        public void ATypedKeyEditsTheTextInPlaceAndClickingOutsideCommitsIt()
        {
            using (Editor editor = new Editor())
            {
                Text text = editor.Add<Text>(20, 20, 150, 40);
                text.Text = "old";
                // A typed key opens an in-place TextBox that starts with the shape's current text,
                // rather than replacing the text with the typed character.
                editor.View.CurrentState.OnKeyPressed('x');
                TextBox box = editor.View.Controls.OfType<TextBox>().Single();
                Assert.Equal("old", box.Text);

                box.Text = "new";
                editor.MouseAt(250, 150);
                // Dropping the box's mouse capture with the pointer at (250, 150), outside the
                // text's bounds (20..170, 20..60), commits the edit and removes the box from the
                // view.
                box.Capture = false;
                Assert.Equal("new", text.Text);
                Assert.Empty(editor.View.Controls);
                // One Undo restores "old", so committing the edit is a single step.
                editor.Execute(typeof(Undo));
                Assert.Equal("old", text.Text);

                // Opened by a double-click, the box may not hold the mouse, and the click reaches the view.
                editor.View.CurrentState.OnLeftDoubleClick();
                editor.View.Controls.OfType<TextBox>().Single().Text = "again";
                // OnMouseDown is protected, so it is reached by reflection to simulate a click on
                // the view itself at the same outside point.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(editor.View, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 250, 150, 0) });
                Assert.Equal("again", text.Text);
                Assert.Empty(editor.View.Controls);
                editor.Execute(typeof(Undo));
                Assert.Equal("old", text.Text);
            }
        }

        [Fact]
        public void LettersTypedWithoutAltAreNoMenuMnemonics()
        {
            using (Editor editor = new Editor())
            {
                Text text = editor.Add<Text>(20, 20, 150, 40);
                // ProcessDialogChar is protected, so it is reached by reflection; a false result
                // means the view did not take the character as a menu shortcut.
                MethodInfo processDialogChar = typeof(Control).GetMethod("ProcessDialogChar", BindingFlags.NonPublic | BindingFlags.Instance);
                // "e" and "d" are the mnemonics of Edit and its Delete.
                Assert.False((bool)processDialogChar.Invoke(editor.View, new object[] { 'e' }));
                Assert.False((bool)processDialogChar.Invoke(editor.View, new object[] { 'd' }));
                // The text shape must still be the only shape, showing that the Delete shortcut
                // did not run.
                Assert.Same(text, editor.Model.Shapes.Single());
            }
        }

        [Fact]
        public void TheTextDialogsResultIsOneUndoStep()
        {
            using (Editor editor = new Editor())
            {
                TextArrow arrow = editor.Add<TextArrow>(20, 20, 150, 40);
                editor.Execute(typeof(SetTextBasedSettings), new SetTextBasedSettingsContext
                {
                    Shape = arrow, NewText = "note", NewColor = Color.Red, NewFillColor = Color.Yellow
                });
                // Text, colour and fill colour are set together by one command.
                Assert.Equal(new object[] { "note", Color.Red, Color.Yellow }, new object[] { arrow.Text, arrow.Color, arrow.FillColor });
                editor.Execute(typeof(Undo));
                // A single Undo brings back all three defaults at once.
                Assert.Equal(new object[] { "", Color.Black, Color.White }, new object[] { arrow.Text, arrow.Color, arrow.FillColor });
            }
        }

        [Fact]
        public void ColourAndFillColourAreUndoable()
        {
            using (Editor editor = new Editor())
            {
                Shape rectangle = editor.Add<RectangleShape>(20, 20, 50, 50);
                editor.Execute(typeof(SetColor), new SetColorContext { Shape = rectangle, NewColor = Color.Green });
                Assert.Equal(Color.Green, rectangle.Color);
                Text text = editor.Add<Text>(100, 20, 50, 50);
                editor.Execute(typeof(SetFillColor), new SetColorContext { Shape = text, NewColor = Color.Green });
                Assert.Equal(Color.Green, text.FillColor);

                // The first Undo reverts only the fill colour of the text.
                editor.Execute(typeof(Undo));
                Assert.Equal(Color.White, text.FillColor);
                editor.Execute(typeof(Undo));
                editor.Execute(typeof(Undo));
                // Firebrick appears only after the third Undo, so the text's addition is a step
                // between the two colour changes.
                Assert.Equal(Color.Firebrick, rectangle.Color);
            }
        }

        [Fact]
        public void FontSizeStepsStopBeforeZeroAndNeedATextShape()
        {
            using (Editor editor = new Editor())
            {
                editor.Add<RectangleShape>(20, 20, 50, 50);
                // The newly added rectangle is the selection, and font commands are disabled for
                // it.
                Assert.False(editor.Enabled(typeof(IncreaseFont)));

                Text text = editor.Add<Text>(100, 20, 50, 50);
                Assert.True(editor.Enabled(typeof(IncreaseFont)));
                editor.Execute(typeof(IncreaseFont));
                // The default size is 20, and each step adds 1.
                Assert.Equal(21, text.Font.Size);
                editor.Execute(typeof(Undo));
                Assert.Equal(20, text.Font.Size);

                text.Font = new Font("Arial", 2);
                editor.Execute(typeof(DecreaseFont));
                // The size steps from 2 down to 1.
                Assert.Equal(1, text.Font.Size);
                editor.Execute(typeof(DecreaseFont));
                // At size 1 a further decrease leaves the size unchanged, so it never reaches
                // zero.
                Assert.Equal(1, text.Font.Size);
            }
        }

        [Fact]
        public void AlignmentIsCheckedAndUndoable()
        {
            using (Editor editor = new Editor())
            {
                Text text = editor.Add<Text>(20, 20, 50, 50);
                // A new text is left aligned, and the checked state reflects the selected shape's
                // alignment.
                Assert.True(editor.Checked(typeof(LeftAlignText)));
                editor.Execute(typeof(CenterAlignText));
                Assert.Equal(TextBased.TextAlignment.Center, text.Alignment);
                Assert.True(editor.Checked(typeof(CenterAlignText)));
                // Only one alignment command is checked at a time.
                Assert.False(editor.Checked(typeof(LeftAlignText)));
                editor.Execute(typeof(Undo));
                Assert.Equal(TextBased.TextAlignment.Left, text.Alignment);
            }
        }
    }
}
