using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor.ViewStates
{
	/// <summary>
	/// This is the view's state as the user is dragging out the band of a new shape
	/// </summary>
	class DraggingShapeBand : State
	{
		/// <summary>
		/// Screen coordinates of the mouse when the drag began; each move is measured against this
		/// fixed corner.
		/// </summary>
		protected Point _start;
		protected Shapes.Shape _shape;

		public DraggingShapeBand(View view, Type shapeType) : base(view)
		{
			ShapeType = shapeType;

			// Create an instance of the shape but don't yet add it to the Shapes property
			// This way the drawing panel won't draw it until we're done
			_shape = Shapes.Shape.Create(ShapeType);

			// Taken in screen coordinates, so PositionShapeByPoints must convert to client
			// coordinates before setting bounds.
			_start = Control.MousePosition;

			// Update the status bar
			_view.StatusBarText = "Continue dragging to establish shape's size and release to create it";
		}

		public Type ShapeType
		{ get; private set; }

		public override void OnMouseMove()
		{
			// Redraw the previous position of the shape (we'll build a new region to do this)
			_view.Invalidate(_shape);

			// Position the shape to reflect its new size
			Point pt = Control.MousePosition;
			// Always from the original start, so dragging back past it flips the band rather than
			// shrinking below zero.
			PositionShapeByPoints(_start, pt);

			// Repaint the shape
			_view.Invalidate(_shape);
		}
		protected virtual void PositionShapeByPoints(Point pt1, Point pt2)
		{
			// Simply position the shape based on the given points
			_shape.Bounds = _view.RectangleToClient(PointsToRect(pt1, pt2));
		}

		/// <summary>
		/// Text entry happens before the create command, so the shape is created with its text
		/// already set.
		/// </summary>
		public override void OnLeftButtonUp()
		{
			// If this shape supports text, allow the user to enter it
			TryEnterText(_shape, false);

			// Create a command context for this shape
			var context = new Commands.CreateShapeContext() { Shape = _shape };

			// Execute the command to create a new shape
			_view.Controller.Execute(typeof(Commands.CreateShape), context);

			// Switch back to the normal state
			_view.CurrentState = new Normal(_view);
		}

		/// <summary>
		/// Paints the uncommitted shape, which the drawing panel does not draw until the create
		/// command adds it.
		/// </summary>
		public override void Paint(Graphics g)
		{
			_shape.Paint(g);
		}

		/// <summary>
		/// Normalises two corners in any order, e.g. (50,40) and (10,10) give X=10, Y=10, width 40,
		/// height 30.
		/// </summary>
		protected Rectangle PointsToRect(Point pt1, Point pt2)
		{
			return new Rectangle(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y),
				Math.Abs(pt1.X - pt2.X), Math.Abs(pt1.Y - pt2.Y));
		}
	}
}
