/*
 * Marks a shape class with the custom cursor shown while that shape is being created; the cursor
 * is looked up from CustomCursors when the attribute is constructed.
 */
using System;
using System.Windows.Forms;

namespace ImageEditor
{
    [AttributeUsage(AttributeTargets.Class)]
    class CreationCursorAttribute: Attribute
    {
        public CreationCursorAttribute(CustomCursorType type)
        {
            Cursor = CustomCursors.Cursor[type];
        }

        public Cursor Cursor { get; private set; }
    }
}
