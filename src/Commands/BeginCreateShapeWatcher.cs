/*
 * Reports its command as checked while the view is either waiting to create, or dragging out a
 * band for, the same shape type it was built with, and unchecked in every other state.
 */
using System;

namespace ImageEditor.Commands
{
    class BeginCreateShapeWatcher: StateWatcher
    {
        Type _shapeType;

        public BeginCreateShapeWatcher(Type shapeType)
            :base()
        {
            _shapeType = shapeType;
        }

        protected override bool IsChecked()
        {
            var state = View.CurrentState as ViewStates.CreatingShape;
            // Both states count, so the tool stays checked once the press turns into a drag.
            if ((state!=null) && (state.ShapeType == _shapeType))
            {
                return true;
            }

            var drag = View.CurrentState as ViewStates.DraggingShapeBand;
            if ((drag != null) && (drag.ShapeType == _shapeType))
            {
                return true;
            }

            return false;
        }
    }
}
