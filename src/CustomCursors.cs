/*
 * Loads the editor's cursors once, in the static constructor, from .cur files embedded in the
 * assembly, and exposes them in a dictionary keyed by CustomCursorType. Each entry is built from a
 * stream that is disposed as soon as the Cursor is constructed.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

namespace ImageEditor
{
    internal class CustomCursors
    {
        static CustomCursors()
        {
            Cursor = new Dictionary<CustomCursorType, Cursor>(8);
            Cursor.Add(CustomCursorType.Rotation, FromResource("RotationCursor"));
            Cursor.Add(CustomCursorType.TextArrow, FromResource("TextArrow"));
            Cursor.Add(CustomCursorType.Arrow, FromResource("Arrow"));
            Cursor.Add(CustomCursorType.Ellipse, FromResource("Ellipse"));
            Cursor.Add(CustomCursorType.Rectangle, FromResource("Rectangle"));
            Cursor.Add(CustomCursorType.Text, FromResource("Text"));
            Cursor.Add(CustomCursorType.Crop, FromResource("Crop"));
            Cursor.Add(CustomCursorType.Cut, FromResource("Cut"));
            Cursor.Add(CustomCursorType.Copy, FromResource("Copy"));
        }

        private static Cursor FromResource(string file)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The file name becomes a manifest resource name, e.g. "Crop" becomes
            // "ImageEditor.Resources.Crop.cur".
            string name = string.Format("ImageEditor.Resources.{0}.cur", file);
            // GetManifestResourceStream returns null when no resource has that name.
            using (Stream stream = assembly.GetManifestResourceStream(name))
                return new Cursor(stream);
        }

        /// <summary>
        /// Reads a named stream from the resources attached to MainForm instead of the assembly
        /// manifest.
        /// </summary>
        private static Cursor FromMainForm(string name)
        {
            var resources = new ComponentResourceManager(typeof(MainForm));
            return new Cursor(resources.GetStream(name));
        }

        public static IDictionary<CustomCursorType, Cursor> Cursor { get; private set; }
    }
}
