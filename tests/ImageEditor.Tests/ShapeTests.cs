/*
 * Checks, through the Editor test harness, how shapes are created, moved, resized and rotated, and
 * that each of these gestures is one Undo step. A BeginCreateShape command switches the view into
 * the CreatingShape state with the shape's cursor and checked tool. A click or drag then adds the
 * shape and returns to the Normal state with the selection tool checked. Later drags act on the
 * selected shape's body or its markers.
 */
using System;
using System.Drawing;
using ImageEditor.Commands;
using ImageEditor.Shapes;
using ImageEditor.ViewStates;
using Xunit;

namespace ImageEditor.Tests
{
    public class ShapeTests
    {
        [Fact]
        public void ATool_ClickMakesADefaultShapeAndADragTheBandsSize()
        {
            using (Editor editor = new Editor())
            {
                editor.Execute(typeof(BeginCreateShape<EllipseShape>));
                Assert.IsType<CreatingShape>(editor.View.CurrentState);
                Assert.Same(CustomCursors.Cursor[CustomCursorType.Ellipse], editor.View.Cursor);
                Assert.True(editor.Checked(typeof(BeginCreateShape<EllipseShape>)));
                Assert.False(editor.Checked(typeof(SelectionTool)));
                // A plain click gives the shape a default 300 by 200 size with its top left corner
                // at the clicked point.
                editor.Click(20, 30);
                Shape ellipse = editor.View.SelectedShape;
                Assert.IsType<EllipseShape>(ellipse);
                Assert.Equal(new RectangleF(20, 30, 300, 200), ellipse.Bounds);

                editor.Execute(typeof(BeginCreateShape<RectangleShape>));
                // The drag runs from bottom right to top left, yet the bounds come out normalised:
                // x and y are the smaller coordinates (10, 10), width 110 − 10 = 100 and height 60
                // − 10 = 50.
                editor.Drag(110, 60, 10, 10);
                Assert.Equal(new RectangleF(10, 10, 100, 50), editor.View.SelectedShape.Bounds);
                Assert.IsType<Normal>(editor.View.CurrentState);
                Assert.True(editor.Checked(typeof(SelectionTool)));

                // Two Undo steps empty the model, so each shape's creation is exactly one step.
                editor.Execute(typeof(Undo));
                editor.Execute(typeof(Undo));
                Assert.Empty(editor.Model.Shapes);
            }
        }

        [Fact]
        public void AnArrowFollowsTheDragsDirection()
        {
            using (Editor editor = new Editor())
            {
                editor.Execute(typeof(BeginCreateShape<ArrowShape>));
                editor.Drag(100, 100, 130, 140);
                Shape arrow = editor.View.SelectedShape;
                // The drag vector (30, 40) is 50 long, so the width is 50, centred on the drag's
                // midpoint (115, 120): x = 115 − 25 = 90, y = 120 − 20 / 2 = 110.
                Assert.Equal(new RectangleF(90, 110, 50, 20), arrow.Bounds);
                // atan2(40, 30) is 53.13 degrees, measured from the positive x axis with y
                // pointing down.
                Assert.Equal(53.13, arrow.Angle, 2);
            }
        }

        [Fact]
        public void MoveResizeAndRotateAreOneUndoStepEach()
        {
            using (Editor editor = new Editor())
            {
                Shape shape = editor.Add<RectangleShape>(50, 50, 100, 60);
                // Grabbing the body inside the bounds moves it by (20, 10), so the size is
                // unchanged and the origin moves from (50, 50) to (70, 60).
                editor.Drag(100, 80, 120, 90);
                Assert.Equal(new RectangleF(70, 60, 100, 60), shape.Bounds);
                // The bottom right marker, dragged away from the top left one.
                editor.Drag(170, 120, 190, 140);
                Assert.Equal(new RectangleF(70, 60, 120, 80), shape.Bounds);
                // The rotation marker, 40 above the top edge's middle, dragged level with the centre.
                editor.Drag(130, 20, 200, 100);
                Assert.Equal(90, shape.Angle, 3);

                // The three Undo steps take back rotation, then resize, then move, in reverse
                // order.
                editor.Execute(typeof(Undo));
                Assert.Equal(0, shape.Angle);
                editor.Execute(typeof(Undo));
                editor.Execute(typeof(Undo));
                Assert.Equal(new RectangleF(50, 50, 100, 60), shape.Bounds);
            }
        }

        [Fact]
        public void AnArrowIsSelectedAndItsEndMarkerDragged()
        {
            using (Editor editor = new Editor())
            {
                ArrowShape arrow = editor.Add<ArrowShape>(50, 90, 100, 20);
                // The right end marker sits at the middle of the right edge: x = 50 + 100 = 150, y
                // = 90 + 20 / 2 = 100.
                editor.MouseAt(150, 100);
                // MouseAt alone does not update the status bar here, so the state's mouse-move
                // handler is called directly.
                editor.View.CurrentState.OnMouseMove();
                Assert.Equal("Click and drag to resize the arrow", editor.View.StatusBarText);
                editor.Drag(150, 100, 200, 100);
                Assert.Equal(new RectangleF(50, 90, 150, 20), arrow.Bounds);
                // Dragging the start marker from x 50 to 100 leaves the end at 200, so the width
                // shrinks to 100.
                editor.Drag(50, 100, 100, 100);
                Assert.Equal(new RectangleF(100, 90, 100, 20), arrow.Bounds);
            }
        }
    }
}
