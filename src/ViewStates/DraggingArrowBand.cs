using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor.ViewStates
{
	/// <summary>
	/// This is the view's state as the user is dragging out the band of a new arrow
	/// </summary>
	class DraggingArrowBand : DraggingShapeBand
	{
		/// <summary>
		/// The arrow override casts _shape, so this state must always be built with ArrowShape.
		/// </summary>
		public DraggingArrowBand(View view) : base(view, typeof(Shapes.ArrowShape))
		{
		}

		/// <summary>
		/// Overridde base implementation to handle the arrow differently
		/// </summary>
		protected override void PositionShapeByPoints(Point pt1, Point pt2)
		{
			// Arrow shapes are based on their actual beginning and ending points, so just position using the two points
			pt1 = _view.PointToClient(pt1);
			// Each end point is converted separately, keeping the direction from start to cursor
			// instead of a normalised rectangle.
			pt2 = _view.PointToClient(pt2);
			(_shape as Shapes.ArrowShape).PositionByPoints(pt1, pt2);
		}
	}
}
