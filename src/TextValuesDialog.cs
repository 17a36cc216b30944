/*
 * A fixed-size dialog that asks for a text and two colours; callers set and read UserText,
 * ForeShapeColor and BackShapeColor around ShowDialog. The combo box's list is loaded from
 * TextValues when the dialog is built, and clicking OK appends a new non-empty text to that store
 * before the dialog closes. Setting either colour property also repaints its button, so a colour
 * set before showing is visible at once.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor
{
    /// <summary>
    /// Asks for a text shape's text, its text and outline colour and its fill colour. The text can
    /// be picked from the values stored before; OK stores it among them.
    /// </summary>
    internal class TextValuesDialog : Form
    {
        ComboBox _text = new ComboBox();
        Button _foreButton = new Button();
        Button _backButton = new Button();
        /// <summary>
        /// Until a property sets them, these hold default(Color) and the buttons keep their usual
        /// look.
        /// </summary>
        Color _foreColor;
        Color _backColor;

        public TextValuesDialog()
        {
            Text = "Text";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 110);

            _text.Bounds = new Rectangle(10, 10, 310, 24);
            // Read once here, so texts stored after the dialog is built do not appear in its list.
            using (TextValues values = new TextValues())
            {
                _text.Items.AddRange(values.ReadTextValues());
            }

            _foreButton.Bounds = new Rectangle(10, 42, 150, 26);
            _foreButton.Text = "Text color...";
            // The current colour goes in and comes back unchanged if the colour dialog is
            // cancelled.
            _foreButton.Click += (s, e) => ForeShapeColor = PickColor(ForeShapeColor);
            _backButton.Bounds = new Rectangle(170, 42, 150, 26);
            _backButton.Text = "Fill color...";
            _backButton.Click += (s, e) => BackShapeColor = PickColor(BackShapeColor);

            Button ok = new Button();
            ok.Bounds = new Rectangle(160, 76, 75, 26);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            // Enter clicks this button too, through AcceptButton, so it also stores the text;
            // Cancel and Escape store nothing.
            ok.Click += (s, e) => StoreText();
            Button cancel = new Button();
            cancel.Bounds = new Rectangle(245, 76, 75, 26);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.AddRange(new Control[] { _text, _foreButton, _backButton, ok, cancel });
        }

        public string UserText
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public Color ForeShapeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; ShowColor(_foreButton, value); }
        }

        public Color BackShapeColor
        {
            get { return _backColor; }
            set { _backColor = value; ShowColor(_backButton, value); }
        }

        /// <summary>
        /// The button shows the colour, with its caption in black or white to stay readable.
        /// </summary>
        static void ShowColor(Button button, Color color)
        {
            // Alpha is forced to 255, so a see-through colour still shows solid on the button.
            button.BackColor = Color.FromArgb(255, color);
            // GetBrightness is the HSL lightness; dark blue (0, 0, 128) gives about 0.25, so the
            // caption turns white.
            button.ForeColor = color.GetBrightness() < 0.5f ? Color.White : Color.Black;
        }

        Color PickColor(Color color)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.AllowFullOpen = true;
                dialog.AnyColor = true;
                dialog.Color = color;
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.Color : color;
            }
        }

        /// <summary>
        /// Adds the text to the stored values once; an empty text is not stored.
        /// </summary>
        void StoreText()
        {
            using (TextValues values = new TextValues())
            {
                // List.Contains compares case-sensitively, so "Hello" and "hello" are stored as
                // two values.
                List<string> texts = new List<string>(values.ReadTextValues());
                if (UserText.Length > 0 && !texts.Contains(UserText))
                {
                    texts.Add(UserText);
                    // The list is written back only when a text was added.
                    values.WriteTextValues(texts);
                }
            }
        }
    }
}
