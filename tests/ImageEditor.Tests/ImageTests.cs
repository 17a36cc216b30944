/*
 * Tests operations on the picture itself: selecting an area and clearing it to white, cutting an
 * area, cropping, adjusting quality and size, wheel zoom, and ImageQuality's size conversions.
 * Most drive the editor through Drag and Execute, then read pixels of Model.Image and the view's
 * size. Most also check that one Undo brings back the earlier state.
 */
using System.Drawing;
using System.Windows.Forms;
using ImageEditor.Commands;
using ImageEditor.ImageAdjustment;
using ImageEditor.Shapes;
using ImageEditor.ViewStates;
using Xunit;

namespace ImageEditor.Tests
{
    public class ImageTests
    {
        static readonly int White = Color.White.ToArgb();

        [Fact]
        public void ADragOnThePictureSelectsAnAreaThatCopiesAndDeletesToWhite()
        {
            using (Editor editor = new Editor())
            {
                editor.Drag(10, 10, 40, 30);
                // A drag from (10,10) to (40,30) gives a band at 10,10 that is 30 wide and 20
                // high.
                Assert.Equal(new RectangleF(10, 10, 30, 20), editor.View.SelectedBackground);
                Clipboard.Clear();
                editor.Execute(typeof(ClipboardCopy));
                Assert.True(Clipboard.ContainsImage());

                editor.Execute(typeof(DeleteSelection));
                // (20,20) is inside the band and turns white; (50,50) is outside and stays blue.
                Assert.Equal(White, editor.Pixel(20, 20).ToArgb());
                Assert.Equal(Editor.Blue.ToArgb(), editor.Pixel(50, 50).ToArgb());
                editor.Execute(typeof(Undo));
                Assert.Equal(Editor.Blue.ToArgb(), editor.Pixel(20, 20).ToArgb());
            }
        }

        [Fact]
        public void CutAreaCopiesAndWhitensTheBandAndAClickCopiesNothing()
        {
            using (Editor editor = new Editor())
            {
                editor.View.CurrentState = new ClipboardOperation(editor.View, true);
                // The cut mode shows its own cursor as soon as it becomes current.
                Assert.Same(CustomCursors.Cursor[CustomCursorType.Cut], editor.View.Cursor);
                Clipboard.Clear();
                // A click with no drag makes no area, so nothing reaches the clipboard.
                editor.Click(10, 10);
                Assert.False(Clipboard.ContainsImage());

                editor.View.CurrentState = new ClipboardOperation(editor.View, true);
                editor.Drag(10, 10, 40, 30);
                Assert.True(Clipboard.ContainsImage());
                Assert.Equal(White, editor.Pixel(20, 20).ToArgb());
                editor.Execute(typeof(Undo));
                Assert.Equal(Editor.Blue.ToArgb(), editor.Pixel(20, 20).ToArgb());
            }
        }

        [Fact]
        public void CropCutsThePictureToTheBandAndKeepsShapesInPlace()
        {
            using (Editor editor = new Editor())
            {
                Shape shape = editor.Add<RectangleShape>(100, 50, 40, 40);
                editor.Execute(typeof(BeginCrop));
                Assert.True(editor.Checked(typeof(BeginCrop)));
                editor.Drag(50, 25, 200, 125);
                // A drag from 50,25 to 200,125 gives a 150 by 100 crop; Model.Bounds keeps the
                // 50,25 offset while the view shrinks.
                Assert.Equal(new RectangleF(50, 25, 150, 100), editor.Model.Bounds);
                Assert.Equal(new Size(150, 100), editor.View.Size);
                // The shape stays over the same part of the picture: 100,50 minus the offset 50,25
                // is 50,25.
                Assert.Equal(new PointF(50, 25), shape.Location);
                editor.Execute(typeof(Undo));
                Assert.Equal(new Size(300, 200), editor.View.Size);
                Assert.Equal(new PointF(100, 50), shape.Location);
            }
        }

        [Fact]
        public void CropAfterAZoomWorksInDisplayedUnits()
        {
            using (Editor editor = new Editor())
            {
                Shape shape = editor.Add<RectangleShape>(150, 100, 40, 40);
                editor.Execute(typeof(AdjustImage), new AdjustImageContext { Quality = new ImageQuality(0, 1, 1, 0.5f) });
                // Size 0.5 halves the shape: 150,100,40,40 becomes 75,50,20,20.
                Assert.Equal(new RectangleF(75, 50, 20, 20), shape.Bounds);
                editor.Execute(typeof(Crop), new CropContext(new Rectangle(50, 25, 75, 50)));
                // The crop rectangle is in displayed units, so the shape at 75,50 moves by 50,25
                // to 25,25, and the view becomes 75 by 50.
                Assert.Equal(new PointF(25, 25), shape.Location);
                Assert.Equal(new Size(75, 50), editor.View.Size);
            }
        }

        [Fact]
        public void WhiteningAfterACropLandsInTheSelectedArea()
        {
            using (Editor editor = new Editor())
            {
                editor.Execute(typeof(Crop), new CropContext(new Rectangle(100, 50, 150, 100)));
                // The selection and the later drag are given in view coordinates after the crop;
                // the pixels checked, (20,20) and (70,70), lie inside those bands.
                editor.View.SelectedBackground = new RectangleF(10, 10, 20, 20);
                editor.Execute(typeof(DeleteSelection));
                Assert.Equal(White, editor.Pixel(20, 20).ToArgb());

                editor.View.CurrentState = new ClipboardOperation(editor.View, true);
                editor.Drag(60, 60, 80, 80);
                Assert.Equal(White, editor.Pixel(70, 70).ToArgb());
            }
        }

        [Fact]
        public void AdjustingThePictureScalesShapesAndSelectionInOneUndoStep()
        {
            using (Editor editor = new Editor())
            {
                Shape shape = editor.Add<EllipseShape>(100, 60, 40, 40);
                editor.View.SelectedBackground = new RectangleF(10, 10, 20, 20);
                // Brightness 0.2, contrast 1, saturation 0 and size 0.5: the picture turns grey at
                // half size.
                editor.Execute(typeof(AdjustImage), new AdjustImageContext { Quality = new ImageQuality(0.2f, 1, 0, 0.5f) });

                Assert.Equal(new Size(150, 100), editor.View.Size);
                // The shape 100,60,40,40 halves to 50,30,20,20, and the selection 10,10,20,20
                // halves to 5,5,10,10.
                Assert.Equal(new RectangleF(50, 30, 20, 20), shape.Bounds);
                Assert.Equal(new RectangleF(5, 5, 10, 10), editor.View.SelectedBackground);
                Color grey = editor.Pixel(100, 80);
                // Saturation 0 gives equal channels; R greater than 0 rules out black.
                Assert.True(grey.R == grey.G && grey.G == grey.B && grey.R > 0, grey.ToString());

                // One Undo brings back the size, the shape and the selection together.
                editor.Execute(typeof(Undo));
                Assert.Equal(new Size(300, 200), editor.View.Size);
                Assert.Equal(new RectangleF(100, 60, 40, 40), shape.Bounds);
                Assert.Equal(new RectangleF(10, 10, 20, 20), editor.View.SelectedBackground);
            }
        }

        [Fact]
        public void TheAdjustDialogEditsACopyOfTheQuality()
        {
            ImageQuality quality = new ImageQuality(0.25f, 1.5f, 0.75f, 1.05f);
            using (Bitmap image = new Bitmap(300, 200))
            using (ImageEdit dialog = new ImageEdit(image, quality, new RectangleF(0, 0, 300, 200)))
            {
                // The dialog holds a clone, so the caller's object stays untouched.
                Assert.NotSame(quality, dialog.Quality);
                Assert.Equal(new[] { 0.25f, 1.5f, 0.75f, 1.05f },
                    new[] { dialog.Quality.Brightness, dialog.Quality.Contrast, dialog.Quality.Saturation, dialog.Quality.Size });
            }
        }

        [Fact]
        public void EachWheelNotchZoomsByFivePercent()
        {
            using (Editor editor = new Editor())
            {
                // One notch (delta 120) grows the width from 300 to 315, five percent; the
                // opposite notch returns to 300 by 200.
                editor.View.CurrentState.OnMouseWheel(120);
                Assert.Equal(315, editor.View.Width);
                editor.View.CurrentState.OnMouseWheel(-120);
                Assert.Equal(new Size(300, 200), editor.View.Size);
                // Zoom is undoable: undoing the second notch brings back 315.
                editor.Execute(typeof(Undo));
                Assert.Equal(315, editor.View.Width);
            }
        }

        [Fact]
        public void QualityConvertsSizesToWholePixelsOfAtLeastOne()
        {
            ImageQuality quality = new ImageQuality(0, 1, 1, 0.25f);
            // At size 0.25, 101 and 3 become 25.25 and 0.75, which come out as 25 and 1.
            Assert.Equal(new SizeF(25, 1), quality.ConvertSize(new SizeF(101, 3)));
            // RevertRectangle divides by 0.25, so 10,5,2,1 becomes 40,20,8,4.
            Assert.Equal(new RectangleF(40, 20, 8, 4), quality.RevertRectangle(new RectangleF(10, 5, 2, 1)));
            quality.Size = 0;
            // At size 0 the result is RectangleF.Empty, with no division.
            Assert.Equal(RectangleF.Empty, quality.RevertRectangle(new RectangleF(10, 5, 2, 1)));
        }
    }
}
