/*
 * Builds the editor window around one Model, View and Controller, and wires each menu item either
 * to Controller.Execute with a command type or to a handler here. Each item's Enabled and Checked
 * follow a StateWatcher: command items take theirs from the controller, while the file and area
 * items share one watcher. Open loads a copy of the file, clears the model, the selection and the
 * undo history, then shows the view at the picture's size. Save writes the view's composite image
 * in a format picked from the extension and clears Dirty. The title follows Dirty through
 * DirtyChanged, and both closing and opening ask before unsaved changes are dropped.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ImageEditor.Commands;
using ImageEditor.Shapes;

namespace ImageEditor
{
    /// <summary>
    /// The main window. It joins one Model, View and Controller, opens and saves the picture, and
    /// holds a menu item for each command that the user starts.
    /// </summary>
    internal class MainForm : Form
    {
        /// <summary>
        /// Made once in the constructor in the order model, view, controller, because each is built
        /// from the one before it.
        /// </summary>
        Model _model;
        View _view;
        Controller _controller;

        public MainForm(string fileName)
        {
            ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(statusLabel);

            // Created with null; Open fills in its Image and FileName later.
            _model = new Model(null);
            _view = new View(_model, statusLabel);
            _controller = new Controller(_view);
            // The title has to be rebuilt on every change of Dirty, so that the " *" mark follows
            // undo, redo and save.
            _controller.DirtyChanged += (s, e) => UpdateTitle();
            // Enabled while there is a picture: the base StateWatcher adds no condition of its own.
            StateWatcher imageWatcher = new StateWatcher();
            // The watcher reads its state from this view; Save, Save As, Copy area and Cut area
            // all share it.
            imageWatcher.View = _view;

            // DraggingBand limits its band to the part of the view shown inside this panel.
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            panel.AutoScroll = true;
            panel.Controls.Add(_view);
            // View.OnPaint draws Model.Image, so the view is hidden while there is none.
            _view.Visible = false;
            // The view takes the keyboard, which the states and shortcuts read, on a click and when
            // the in-place text box closes.
            _view.MouseDown += (s, e) => _view.Focus();
            _view.ControlRemoved += (s, e) => _view.Focus();

            MenuStrip menu = new MenuStrip();
            // Open has no watcher, so it stays enabled even with no picture; Save passes the
            // current name, which is null before any file is open, and then Save asks for one.
            menu.Items.Add(DropDown("&File",
                Item("&Open...", (s, e) => OpenFile(), null, Keys.None),
                Item("&Save", (s, e) => Save(_model.FileName), imageWatcher, Keys.None),
                Item("Save &As...", (s, e) => Save(null), imageWatcher, Keys.None)));
            menu.Items.Add(DropDown("&Edit",
                Item("&Undo", typeof(Undo), Keys.Control | Keys.Z),
                Item("&Redo", typeof(Redo), Keys.Control | Keys.Y),
                new ToolStripSeparator(),
                Item("Cu&t", typeof(ClipboardCut), Keys.Control | Keys.X),
                Item("&Copy", typeof(ClipboardCopy), Keys.Control | Keys.C),
                Item("&Paste", typeof(ClipboardPaste), Keys.Control | Keys.V),
                Item("&Delete", typeof(DeleteSelection), Keys.None),
                new ToolStripSeparator(),
                // Nothing else starts ClipboardOperation, and it has no command class.
                Item("Copy &area", (s, e) => _view.CurrentState = new ViewStates.ClipboardOperation(_view, false), imageWatcher, Keys.None),
                Item("Cut ar&ea", (s, e) => _view.CurrentState = new ViewStates.ClipboardOperation(_view, true), imageWatcher, Keys.None)));
            // Each shape tool is the same generic command, closed over a different shape type.
            menu.Items.Add(DropDown("&Tools",
                Item("&Pointer", typeof(SelectionTool), Keys.None),
                Item("&Rectangle", typeof(BeginCreateShape<RectangleShape>), Keys.None),
                Item("&Ellipse", typeof(BeginCreateShape<EllipseShape>), Keys.None),
                Item("&Arrow", typeof(BeginCreateShape<ArrowShape>), Keys.None),
                Item("&Text", typeof(BeginCreateShape<Text>), Keys.None),
                Item("Text a&rrow", typeof(BeginCreateShape<TextArrow>), Keys.None),
                new ToolStripSeparator(),
                Item("&Crop", typeof(BeginCrop), Keys.None),
                Item("A&djust image...", typeof(BeginAdjustImage), Keys.None)));
            menu.Items.Add(DropDown("F&ormat",
                Item("&Color...", typeof(EditColor), Keys.None),
                Item("&Fill color...", typeof(EditFillColor), Keys.None),
                Item("F&ont...", typeof(EditFont), Keys.None),
                Item("&Larger font", typeof(IncreaseFont), Keys.None),
                Item("&Smaller font", typeof(DecreaseFont), Keys.None),
                Item("&Edit text", typeof(EditText), Keys.None),
                new ToolStripSeparator(),
                Item("Align l&eft", typeof(LeftAlignText), Keys.None),
                Item("Align ce&nter", typeof(CenterAlignText), Keys.None),
                Item("Align &right", typeof(RightAlignText), Keys.None)));

            // The panel fills in last, so it takes only the space left by the status strip and the
            // menu, which were added after it and dock first.
            Controls.Add(panel);
            Controls.Add(statusStrip);
            Controls.Add(menu);
            MainMenuStrip = menu;
            ClientSize = new Size(800, 600);

            // With a null name Open is skipped: the view stays hidden and the title is just the
            // program name.
            if (fileName != null)
            {
                Open(fileName);
            }
            UpdateTitle();
        }

        static ToolStripMenuItem DropDown(string text, params ToolStripItem[] items)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(text);
            menu.DropDownItems.AddRange(items);
            return menu;
        }

        /// <summary>
        /// Each click calls Execute with the type. If GetWatcher returns null, the item keeps its
        /// default state and is never disabled.
        /// </summary>
        ToolStripMenuItem Item(string text, Type commandType, Keys shortcut)
        {
            return Item(text, (s, e) => _controller.Execute(commandType), _controller.GetWatcher(commandType), shortcut);
        }

        /// <summary>
        /// The watcher, where there is one, keeps the item's Enabled and Checked in step.
        /// </summary>
        static ToolStripMenuItem Item(string text, EventHandler click, StateWatcher watcher, Keys shortcut)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, click);
            // Set apart from the constructor, which under Mono drops the shortcut.
            item.ShortcutKeys = shortcut;
            // The current values are copied now, because the events only report later changes.
            if (watcher != null)
            {
                item.Enabled = watcher.Enabled;
                item.Checked = watcher.Checked;
                watcher.EnabledChanged += enabled => item.Enabled = enabled;
                watcher.CheckedChanged += check => item.Checked = check;
            }
            return item;
        }

        void UpdateTitle()
        {
            // For example, FileName "C:\pics\a.png" with Dirty true gives "a.png * - Image
            // Editor"; with no file the title is "Image Editor", whatever Dirty is.
            string name = _model.FileName == null ? "" : Path.GetFileName(_model.FileName) + (_controller.Dirty ? " *" : "") + " - ";
            Text = name + "Image Editor";
        }

        /// <summary>
        /// Returns false when the user keeps unsaved changes.
        /// </summary>
        bool MayDiscardChanges()
        {
            // The || stops early, so when there are no unsaved changes no question is asked.
            return !_controller.Dirty
                || MessageBox.Show(this, "The picture has unsaved changes. Discard them?", Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        void OpenFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Pictures|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff|All files|*.*";
                // The question comes before the file dialog, so answering No shows no dialog;
                // cancelling the dialog leaves the current picture as it was.
                if (MayDiscardChanges() && dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Open(dialog.FileName);
                }
            }
        }

        internal void Open(string fileName)
        {
            Image image;
            try
            {
                // The picture is copied, so the file is not left locked.
                using (Image file = Image.FromFile(fileName))
                {
                    image = new Bitmap(file);
                }
            }
            catch (Exception)
            {
                // Any failure to load, such as a missing file or an unreadable format, returns
                // here and leaves the current picture, shapes and history untouched.
                MessageBox.Show(this, fileName + " could not be opened as a picture.", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Selection, model contents, image and name are all reset before the view is sized and
            // shown, so nothing from the old picture remains.
            _view.SelectedShape = null;
            _view.SelectedBackground = Rectangle.Empty;
            _model.Clear();
            _model.Image = image;
            _model.FileName = fileName;
            _view.Size = _model.Image.Size;
            _view.Visible = true;
            // History and the unsaved mark start fresh, so undo cannot reach back to the previous
            // picture.
            _controller.ClearStacks();
            _controller.Dirty = false;
            // A new Normal state replaces any tool that was active on the old picture.
            _view.CurrentState = new ViewStates.Normal(_view);
            _view.Focus();
        }

        /// <summary>
        /// With no file name, it asks for one first.
        /// </summary>
        internal void Save(string fileName)
        {
            if (fileName == null)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "PNG|*.png|JPEG|*.jpg;*.jpeg|Bitmap|*.bmp|GIF|*.gif|TIFF|*.tif;*.tiff";
                    dialog.FileName = _model.FileName;
                    // A cancelled dialog saves nothing and leaves FileName and Dirty as they were.
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    fileName = dialog.FileName;
                }
            }

            // The composite includes the shapes drawn over the picture; it is disposed once
            // written.
            using (Image image = _view.GetCompositeImage())
            {
                image.Save(fileName, FormatOf(fileName));
            }
            // These are set only after Image.Save returns, so if it throws, the name and the
            // unsaved mark stay as they were.
            _model.FileName = fileName;
            _controller.Dirty = false;
        }

        /// <summary>
        /// Case is ignored, so ".JPG" maps to JPEG. Any other or missing extension is written as
        /// PNG data, whatever the name says; for example, "a.webp" is saved as PNG.
        /// </summary>
        static ImageFormat FormatOf(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    return ImageFormat.Jpeg;
                case ".bmp":
                    return ImageFormat.Bmp;
                case ".gif":
                    return ImageFormat.Gif;
                case ".tif":
                case ".tiff":
                    return ImageFormat.Tiff;
                default:
                    return ImageFormat.Png;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The base raises FormClosing first; answering No then sets Cancel, and the window
            // stays open.
            base.OnFormClosing(e);
            e.Cancel = !MayDiscardChanges();
        }

        // A letter typed without Alt goes to the view's states, not to a menu's mnemonic.
        protected override bool ProcessMnemonic(char charCode)
        {
            // Only with Alt held does normal mnemonic handling run; otherwise false reports that
            // the character was not a mnemonic.
            return (Control.ModifierKeys & Keys.Alt) == Keys.Alt && base.ProcessMnemonic(charCode);
        }
    }
}
