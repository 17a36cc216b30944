/*
 * Base for drawable, rotatable, serializable shapes. Bounds holds the unrotated rectangle, and
 * Angle holds a rotation in degrees about its center. Rotation matrices and selection markers are
 * built lazily and discarded whenever Bounds or Angle change. Paint draws through the forward
 * matrix, Contains tests through the inverse, and MarkerArea places handles with the forward one.
 * Derived classes supply PaintAt and may replace the marker set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;


namespace ImageEditor.Shapes
{    
    [Serializable]
    abstract class Shape
    {
        
        public abstract void PaintAt(Graphics g, RectangleF bounds);

        /// <summary>
        /// Cached fields are NonSerialized, so a clone or deserialized shape starts with null
        /// matrices and markers and rebuilds them on first use.
        /// </summary>
        [NonSerialized]
        private PointF _center = PointF.Empty;
        private RectangleF _bounds = RectangleF.Empty;
        [NonSerialized]
        private Matrix _matrixPositive;
        [NonSerialized]
        private Matrix _matrixNegative;
        private double _angle;

        public Shape()
        {
            // Deserialization skips constructors, but Color is an auto-property whose backing
            // field is serialized, so clones keep their color.
            Color = Color.Firebrick;
        }

        public Shape Clone()
        {
            // Makes a deep copy through a binary round trip; Bounds, Angle and Color are carried
            // over, and the caches are not.
            MemoryStream stream = new MemoryStream();
            BinaryFormatter f = new BinaryFormatter();
            f.Serialize(stream, this);
            stream.Position = 0;
            Shape clone = f.Deserialize(stream) as Shape;
            stream.Close();
            return clone;

        }
        public static Shape Create(Type type)
        {
            // Requires a public parameterless constructor; the as Shape cast yields null for a
            // type that is not a Shape.
            ConstructorInfo cinfo =
            type.GetConstructor(new Type[] { });
            return cinfo.Invoke(new object[] { }) as Shape;

        }

        public void Paint(Graphics g)
        {
            // The Graphics.Transform getter returns a copy, so it can be disposed after it has
            // been put back.
            Matrix save = g.Transform;

            try
            {
                float x;
                float y;
                Matrix transformation =
                    GetTransformation(true, out x, out y);
                g.Transform = transformation;
                RectangleF bounds = Bounds;
                // Shifting by the center draws the shape around the origin, so the matrix can
                // rotate it and then move it into place. For example, bounds (10,20,100,50) have
                // center (60,45) and are drawn at (-50,-25,100,50).
                bounds.X -= x;
                bounds.Y -= y;
                PaintAt(g, bounds);
            }
            finally
            {
                g.Transform = save;
                save.Dispose();

            }
        }

        private Matrix GetTransformation(bool positive, out float centerX, out float centerY)
        {   
            if (_matrixPositive == null || _matrixNegative == null)
            {
                _center = new PointF(
                    (Bounds.Left + Bounds.Right) / 2,
                    (Bounds.Top + Bounds.Bottom) / 2

                    );
                _matrixPositive = new Matrix();
                _matrixNegative = new Matrix();

                // Translate followed by Rotate, in the default prepend order, rotates a point
                // first and then moves it to the center. The two matrices differ only in the sign
                // of the rotation.
                _matrixPositive.Translate(
                    _center.X, _center.Y
                    );
                _matrixNegative.Translate(
                    _center.X, _center.Y
                    );
                _matrixPositive.Rotate((float)Angle);
                _matrixNegative.Rotate((float)(-Angle));
            }
            centerX = _center.X;
            centerY = _center.Y;
            return positive ? _matrixPositive : _matrixNegative;
        }
        public bool Contains(Point point)
        {
            float x;
            float y;

            Matrix transformation = GetTransformation(false, out x, out y);
            // Undoing the rotation about the center lets the test run against the unrotated
            // Bounds, so a point inside the rotated outline maps back inside the rectangle.
            PointF[] p = { new PointF(point.X - x, point.Y - y) };
            transformation.TransformPoints(p);

            return Bounds.Contains(p[0]);
        }
        public RectangleF Bounds
        {
            get
            {
                return _bounds;
            }
            set
            {
                _bounds = value;
                // Clearing the caches forces the matrices, center and markers to be recomputed
                // from the new rectangle.
                _matrixPositive = _matrixNegative = null;
                _selectionMarkers = null;
            }
        }
        public SizeF Size
        {
            get
            {
                return Bounds.Size;
            }
            set
            {
                // Size and Location both go through Bounds, so the caches are cleared. Resizing
                // keeps the top-left corner fixed, and moving keeps the size.
                Bounds = new RectangleF(Location, value);
            }
        }
        public PointF Location
        {
            get
            {
                return Bounds.Location;
            }
            set
            {
                Bounds = new RectangleF(value, Size);
            }
        }



        public double Angle
        {
            get
            {
                return _angle;
            }
            set
            {
                _angle = value;
                _selectionMarkers = null;
                _matrixPositive = _matrixNegative = null;
            }
        }

        public const int SelectionMarkerRadius = 5;

        /// <summary>
        /// Maps an unrotated point to its rotated position and returns a square of side 2 ×
        /// SelectionMarkerRadius (10) centered on it.
        /// </summary>
        protected RectangleF MarkerArea(float x, float y)
        {
            float px, py; // Pivot point
            Matrix transformation = GetTransformation(true, out px, out py);
            PointF[] p = { new PointF(x - px, y - py) };
            transformation.TransformPoints(p);
            x = p[0].X; y = p[0].Y;
            return new RectangleF(x - SelectionMarkerRadius,
                y - SelectionMarkerRadius,
                SelectionMarkerRadius * 2, SelectionMarkerRadius * 2);
        }

        public enum MarkerType
        {
            TopLeft, TopRight, BottomLeft, BottomRight, RotationPoint, ArrowStart, ArrowEnd
        }
        public class SelectionMarker
        {

            public SelectionMarker(MarkerType type, RectangleF location)
            {
                MarkerType = type;
                Bounds = location;
            }
            public MarkerType MarkerType
            {
                get;
                private set;
            }
            public RectangleF Bounds
            {
                get;
                private set;
            }
            public PointF Center
            {
                get
                {
                    return new PointF(
                        (Bounds.Left + Bounds.Right) / 2,
                        (Bounds.Top + Bounds.Bottom) / 2
                    );
                }
            }
            public SelectionMarker Opposite
            {
                get;
                set;
            }

        }
        protected virtual SelectionMarker[] CreateSelectionMarkers()
        {
            SelectionMarker topLeft = new SelectionMarker(
                MarkerType.TopLeft,
                MarkerArea(Bounds.Left,Bounds.Top));
            SelectionMarker topRight = new SelectionMarker(
                MarkerType.TopRight,
                MarkerArea(Bounds.Right, Bounds.Top));
            SelectionMarker bottomLeft = new SelectionMarker(
                MarkerType.BottomLeft,
                MarkerArea(Bounds.Left, Bounds.Bottom));
            SelectionMarker bottomRight = new SelectionMarker(
                MarkerType.BottomRight,
                MarkerArea(Bounds.Right, Bounds.Bottom));
            // The rotation handle sits 40 units above the midpoint of the top edge and turns with
            // the shape.
            SelectionMarker rotationMarker =
                new SelectionMarker(MarkerType.RotationPoint,
                MarkerArea((Bounds.Left + Bounds.Right) / 2,Bounds.Top - 40));

            // Diagonal corners are paired as opposites; the rotation marker has no opposite.
            topLeft.Opposite = bottomRight;
            topRight.Opposite = bottomLeft;
            bottomRight.Opposite = topLeft;
            bottomLeft.Opposite = topRight;
            rotationMarker.Opposite = null;

            return new SelectionMarker[]{topLeft,topRight,bottomLeft,
                bottomRight,rotationMarker};
        }
        [NonSerialized]
        public SelectionMarker[] _selectionMarkers;

        public SelectionMarker[] SelectionMarkers
        {
            get
            {
                // Built on the first read after a geometry change and reused until Bounds or Angle
                // change again.
                if (_selectionMarkers == null)
                {
                    _selectionMarkers = CreateSelectionMarkers();
                }
                return _selectionMarkers;
            }
        }
        public Color Color { get; set; }

        public virtual SizeF DefaultSize
        {
            get
            {
                // Overridable; this base returns 300 by 200.
                return new SizeF(300, 200);
            }
        }
        
    }
}
