/*
 * Edits a text shape's text in place by laying a multiline text box over the shape's text
 * rectangle. Escape discards the edit. A click on the view, or losing the mouse capture outside
 * the box, commits it through the SetText command, which is the step undo sees. The event handlers
 * keep this command alive after Execute returns, and CloseTextbox is the single exit that detaches
 * them and disposes the box.
 */
using System;
using System.Collections.Generic;
using ImageEditor.Shapes;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor.Commands
{
    [StateWatcher(typeof(TextBasedWatcher))]
    class EditText: Command
    {
        /// <summary>
        /// Kept so that the view's mouse handler, whose sender is the view and not the box, knows
        /// which box to commit.
        /// </summary>
        TextBox _textbox;

        public EditText(View view)
            : base(view, UndoOptions.DontAddToStack)
        { }

        protected override void Execute()
        {
            TextBased shape = _view.SelectedShape as TextBased;

            //create a multiline text box
            TextBox tbox = _textbox = new TextBox();
            tbox.Multiline = true;
            tbox.Bounds = Rectangle.Round(shape.TextRectangle);
            tbox.Font = shape.Font;
            tbox.Text = shape.Text;
            tbox.Margin = new Padding(0);
            tbox.KeyDown += new KeyEventHandler(Textbox_KeyDown);
            tbox.MouseCaptureChanged += new EventHandler(Textbox_MouseCaptureChanged);
            tbox.ForeColor = shape.Color;

            //put the textbox in the view
            _view.Controls.Add(tbox);
            tbox.Focus();
            tbox.Capture = true;
            tbox.SelectAll();
            //opened from another control's mouse handling, the box can lose the capture unnoticed
            //(under Mono), and a click outside it then reaches the view
            _view.MouseDown += new MouseEventHandler(View_MouseDown);
        }

        private void View_MouseDown(object sender, MouseEventArgs e)
        {
            CommitText(_textbox);
        }

        private void Textbox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode==Keys.Escape)
            {
                CloseTextbox(sender as TextBox);
            }
        }

        private void Textbox_MouseCaptureChanged(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            // If the capture is lost while the pointer is still over the box, as on a click inside
            // it, the capture is taken back and editing continues.
            if (tb.RectangleToScreen(tb.ClientRectangle).Contains(Control.MousePosition))
            {
                tb.Capture = true;
            }

            if (!tb.Capture)
            {
                CommitText(tb);
            }
        }

        private void CommitText(TextBox tb)
        {
            //update the shape with the text
            SetTextContext ctx = new SetTextContext();
            ctx.Shape = _view.SelectedShape as TextBased;
            ctx.NewText = tb.Text;
            _view.Controller.Execute(typeof(SetText), ctx);

            CloseTextbox(tb);
        }

        private void CloseTextbox(TextBox textbox)
        {
            // Handlers are removed before the box is taken out of the view and disposed, so
            // capture changes raised by those steps cannot commit a second time. New delegate
            // instances still match the attached ones because delegate equality compares target
            // and method.
            textbox.MouseCaptureChanged -= new EventHandler(Textbox_MouseCaptureChanged);
            textbox.KeyDown -= new KeyEventHandler(Textbox_KeyDown);
            _view.MouseDown -= new MouseEventHandler(View_MouseDown);
            _view.Controls.Remove(textbox);
            textbox.Dispose();
        }
    }
}
