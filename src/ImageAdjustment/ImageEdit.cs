using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor.ImageAdjustment {
    /// <summary>
    /// Edits a copy of the picture's quality: brightness, contrast, saturation and size, each
    /// shown at once in the preview. The caller reads Quality after OK.
    /// </summary>
    internal class ImageEdit : Form {
        private ImagePanel _preview;
        private FlowLayoutPanel _controls = new FlowLayoutPanel();

        public ImageEdit(Image image, ImageQuality quality, RectangleF bounds) {
            // A copy, so the caller keeps the old quality for undo.
            Quality = quality.Clone();
            Text = "Adjust image";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(760, 480);

            _preview = new ImagePanel(bounds);
            _preview.Image = image;
            _preview.Quality = Quality;
            Panel previewArea = new Panel();
            previewArea.Dock = DockStyle.Fill;
            previewArea.AutoScroll = true;
            previewArea.Controls.Add(_preview);

            _controls.Dock = DockStyle.Top;
            _controls.AutoSize = true;
            // Brightness runs from -1 to 1; contrast and saturation of 1, and size 1, leave the
            // picture as it is.
            AddValue("Brightness", -1, 1, Quality.Brightness, v => Quality.Brightness = v);
            AddValue("Contrast", 0, 10, Quality.Contrast, v => Quality.Contrast = v);
            AddValue("Saturation", 0, 10, Quality.Saturation, v => Quality.Saturation = v);
            AddValue("Size", 0.01m, 10, Quality.Size, v => Quality.Size = v);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            _controls.Controls.Add(ok);
            _controls.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(previewArea);
            Controls.Add(_controls);
        }

        public ImageQuality Quality {
            get;
            private set;
        }

        private void AddValue(string name, decimal minimum, decimal maximum, float value, Action<float> set) {
            Label label = new Label();
            label.Text = name;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            NumericUpDown number = new NumericUpDown();
            number.Width = 70;
            number.DecimalPlaces = 2;
            number.Increment = 0.05m;
            number.Minimum = minimum;
            number.Maximum = maximum;
            number.Value = Math.Min(maximum, Math.Max(minimum, (decimal)value));
            number.ValueChanged += (s, e) => {
                set((float)number.Value);
                // The setter resizes the preview to the new size and repaints it.
                _preview.Quality = Quality;
            };
            _controls.Controls.Add(label);
            _controls.Controls.Add(number);
        }
    }
}
