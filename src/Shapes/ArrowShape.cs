/*
 * Filled arrow shape drawn as one polygon: a shaft over the middle third of the height and a
 * triangular head at the right end. It can be placed from two points, which set a rotation angle
 * and a horizontal bounds rectangle centred between them. Its selection markers sit at both ends
 * and each refers to the other.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ImageEditor.Shapes
{
    [Serializable]
    [CreationCursor(CustomCursorType.Arrow)]
    class ArrowShape : Shape
    {
        public override void PaintAt(Graphics g, RectangleF bounds)
        {
            // The head is as long as the bounds are high, but at most half the width: 200x20 gives
            // 20, while 30x40 gives 15.
            float arrowWidth = bounds.Height;
            if( arrowWidth >= bounds.Width )
                arrowWidth = bounds.Width/2;

            float left = bounds.Left;
            float right = bounds.Right - arrowWidth;
            float arrowTip = bounds.Right;

            float top = bounds.Top;
            float shaftTop = bounds.Top + bounds.Height/3;
            float middleY = bounds.Top + bounds.Height/2;
            float shaftBottom = bounds.Top + bounds.Height*2/3;
            float bottom = bounds.Bottom;

            using(var arrow = new GraphicsPath())
            {
                // The outline runs along the shaft's top edge, up to the head's top corner, out to
                // the tip at mid-height, back to the bottom corner, then along the shaft's bottom
                // edge; the last point closes the shape.
                arrow.AddLines(new PointF[]{
                                    new PointF(left, shaftTop),
                                    new PointF(right, shaftTop),
                                    new PointF(right, top),
                                    new PointF(arrowTip, middleY),
                                    new PointF(right, bottom),
                                    new PointF(right, shaftBottom),
                                    new PointF(left, shaftBottom),
                                    new PointF(left, shaftTop),
                                });
                using(Brush brush = new SolidBrush(Color))
                    g.FillPath(brush, arrow);
            }
        }

        public override SizeF DefaultSize
        {
            get { return new SizeF(200, 20); }
        }

        public void PositionByPoints(PointF pt1, PointF pt2)
        {
            // The length is the distance between the points, truncated to a whole number. The
            // height comes from DefaultSize, half above and half below the midpoint. For (0,0) to
            // (30,40): length 50, centre (15,20), half-height 10, so the bounds are -10,10,50,20
            // and Angle is about 53.13 degrees.
            float dx = pt1.X - pt2.X;
            float dy = pt1.Y - pt2.Y;
            float width = (int)Math.Sqrt(dx*dx + dy*dy);
            float centerX = (pt1.X + pt2.X)/2;
            float centerY = (pt1.Y + pt2.Y)/2;
            float height = (int)DefaultSize.Height/2;
            PointF arrowPt1 = new PointF(centerX - width/2, centerY - height);
            PointF arrowPt2 = new PointF(centerX + width/2, centerY + height);
            Angle = Math.Atan2(pt2.Y - pt1.Y, pt2.X - pt1.X)*180/Math.PI;
            Bounds = PointsToRect(arrowPt1, arrowPt2);
        }

        /// <summary>
        /// Normalises the two corners, so the rectangle is the same whichever point comes first.
        /// </summary>
        private RectangleF PointsToRect(PointF pt1, PointF pt2)
        {
            return new RectangleF(
                Math.Min(pt1.X, pt2.X),
                Math.Min(pt1.Y, pt2.Y),
                Math.Abs(pt1.X - pt2.X),
                Math.Abs(pt1.Y - pt2.Y)
                );
        }

        /// <summary>
        /// Markers sit at the left and right ends at mid-height and are linked as each other's
        /// Opposite.
        /// </summary>
        protected override Shape.SelectionMarker[] CreateSelectionMarkers()
        {
            float centerY = (Bounds.Top + Bounds.Bottom) / 2;

            SelectionMarker left = new SelectionMarker(MarkerType.ArrowStart, MarkerArea(Bounds.Left, centerY));
            SelectionMarker right = new SelectionMarker(MarkerType.ArrowEnd, MarkerArea(Bounds.Right, centerY));
            left.Opposite = right;
            right.Opposite = left;
            return new SelectionMarker[]{
                        left, right
                    };
        }
    }
}
