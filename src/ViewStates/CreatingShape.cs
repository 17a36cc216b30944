using System;

namespace ImageEditor.ViewStates
{
    /// <summary>
    /// First step of shape creation: a click makes a default-size shape at the pointer, while a
    /// press followed by movement switches to band dragging.
    /// </summary>
    class CreatingShape: State
    {
        System.Nullable<System.Drawing.Point> _downPoint = null;
        
        public CreatingShape(View view, Type shapeType)
            : base(view)
        {
            ShapeType = shapeType;

            //assuming we have an array with only one element, else we should have checked
            object[] attributes = ShapeType.GetCustomAttributes(typeof(CreationCursorAttribute), false);

            //set the custom cursor
            _view.Cursor = (attributes[0] as CreationCursorAttribute).Cursor;
            
            //update status bar
            _view.StatusBarText = "Click left button, or press it and drag to create the shape";
        }

        public Type ShapeType
        {
            get;
            private set;
        }


        public override void OnLeftButtonDown()
        {
            // Only marks that the button is down; the position itself is never read.
            _downPoint = System.Windows.Forms.Control.MousePosition;
        }

        public override void OnMouseMove()
        {
            // Any movement with the button down starts a drag, even of one pixel.
            if (_downPoint.HasValue)
            {
                //dragging a shape
                if (ShapeType == typeof(Shapes.ArrowShape))
                {
                    // Arrows use a separate band state.
                    _view.CurrentState = new DraggingArrowBand(_view);
                }
                else
                {
                    _view.CurrentState = new DraggingShapeBand(_view, ShapeType);
                }
            }
        }

        public override void OnLeftButtonUp()
        {
            //a new shape is to be created here
            //and assigned with the configured default size
            Commands.CreateShapeContext ctx = new Commands.CreateShapeContext();
            ctx.Shape = Shapes.Shape.Create(ShapeType);
            // The pointer, converted to view coordinates, becomes the top-left corner of the new
            // shape.
            ctx.Shape.Bounds = new System.Drawing.RectangleF(_view.PointToClient(System.Windows.Forms.Control.MousePosition), 
                ctx.Shape.DefaultSize);
            _view.Controller.Execute(typeof(Commands.CreateShape), ctx);

            _downPoint = null;
            // The state ends after one shape; creating another needs the tool again.
            _view.CurrentState = new Normal(_view);
        }
    }
}
