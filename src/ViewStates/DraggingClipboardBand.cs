/*
 * Finishes a copy or cut band. The dragged area of the composite picture is put on the clipboard,
 * and for a cut the same area of the original image is painted white through ModifyOriginalImage.
 * Every path ends back in Normal.
 */
using System.Drawing;
using System.Windows.Forms;
using ImageEditor.Commands;

namespace ImageEditor.ViewStates {
    internal class DraggingClipboardBand : DraggingBand {
        public DraggingClipboardBand(View view, Point start, bool cut) : base(view, start) {
            Cut = cut;
            _view.StatusBarText = "Continue dragging to establish part of the image to " + (Cut ? "cut" : "copy");
        }

        #region Properties
        public bool Cut {
            get;
            set;
        }
        #endregion

        #region DraggingBand Members

        protected override void OnSelect(Rectangle rect) {
            // OnSelect receives screen coordinates, while the view's images use client
            // coordinates.
            rect = _view.RectangleToClient(rect);
            // An empty drag is dropped here, since a bitmap needs a positive width and height.
            if (rect.Width <= 0 || rect.Height <= 0) {
                _view.CurrentState = new Normal(_view);
                return;
            }
            Clipboard.SetImage(_view.GetCompositeImage(rect));
            if (Cut) {
                ModifyOriginalImageContext context = new ModifyOriginalImageContext();
                context.NewImage = OriginalImageCut(rect);
                _view.Controller.Execute(typeof(ModifyOriginalImage), context);
            }
            _view.CurrentState = new Normal(_view);
        }

        private Image OriginalImageCut(RectangleF rect) {
            // Drawing on a copy leaves the model's original untouched until the command replaces
            // it.
            Image res = new Bitmap(_model.OriginalImage);
            // The rectangle is in displayed (scaled) coordinates, so it is mapped back to
            // original-image pixels, and moved by the crop's offset, before filling.
            rect = _model.ImageQuality.RevertRectangle(rect);
            rect.Offset(_model.Bounds.Location);
            using (Graphics g = Graphics.FromImage(res)) {                
                g.FillRectangle(Brushes.White, rect);
            }
            return res;         
        }
        #endregion
    }
}
