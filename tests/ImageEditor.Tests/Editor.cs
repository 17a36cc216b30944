using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImageEditor.Commands;
using ImageEditor.Shapes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImageEditor.Tests
{
    /// <summary>
    /// The main window on a blue picture, shown under Xvfb, with the pointer moved through
    /// Cursor.Position so that the view's states read it as they do in the program.
    /// </summary>
    sealed class Editor : IDisposable
    {
        public static readonly Color Blue = Color.FromArgb(255, 0, 0, 255);
        public readonly string FileName = NewPicture(".png", 300, 200);

        public Editor()
        {
            Form = new MainForm(FileName);
            Form.Show();
            Application.DoEvents();
            View = Form.Controls.OfType<Panel>().Single().Controls.OfType<View>().Single();
        }

        public MainForm Form { get; private set; }
        public View View { get; private set; }
        public Model Model { get { return View.Model; } }
        public Controller Controller { get { return View.Controller; } }

        public static string NewPicture(string extension, int width, int height)
        {
            string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Blue);
                }
                bitmap.Save(fileName);
            }
            return fileName;
        }

        /// <summary>
        /// The command's watcher is brought up to date first, as the program's idle does.
        /// </summary>
        public void Execute(Type command, ICommandContext context = null)
        {
            StateWatcher watcher = Controller.GetWatcher(command);
            if (watcher != null)
            {
                watcher.Update();
            }
            Controller.Execute(command, context);
        }

        public T Add<T>(float x, float y, float width, float height) where T : Shape, new()
        {
            T shape = new T();
            shape.Bounds = new RectangleF(x, y, width, height);
            Execute(typeof(CreateShape), new CreateShapeContext { Shape = shape });
            return shape;
        }

        public bool Enabled(Type command)
        {
            StateWatcher watcher = Controller.GetWatcher(command);
            watcher.Update();
            return watcher.Enabled;
        }

        public bool Checked(Type command)
        {
            StateWatcher watcher = Controller.GetWatcher(command);
            watcher.Update();
            return watcher.Checked;
        }

        public void MouseAt(float x, float y)
        {
            Cursor.Position = View.PointToScreen(Point.Round(new PointF(x, y)));
        }

        /// <summary>
        /// Press, a move on the spot, a move to the end, release: the states that start at the
        /// first move take their start there.
        /// </summary>
        public void Drag(float x1, float y1, float x2, float y2)
        {
            MouseAt(x1, y1);
            View.CurrentState.OnLeftButtonDown();
            View.CurrentState.OnMouseMove();
            MouseAt(x2, y2);
            View.CurrentState.OnMouseMove();
            View.CurrentState.OnLeftButtonUp();
        }

        public void Click(float x, float y)
        {
            MouseAt(x, y);
            View.CurrentState.OnLeftButtonDown();
            View.CurrentState.OnLeftButtonUp();
        }

        public Color Pixel(int x, int y)
        {
            return ((Bitmap)Model.Image).GetPixel(x, y);
        }

        public void Dispose()
        {
            Controller.Dirty = false;
            Form.Dispose();
            File.Delete(FileName);
        }
    }
}
