/*
 * View state during a crop drag. When the band is released, it runs the Crop command on the chosen
 * rectangle and returns the view to Normal.
 */
using System.Drawing;
using ImageEditor.Commands;

namespace ImageEditor.ViewStates
{
    internal class DraggingCropBand : DraggingBand
    {
        public DraggingCropBand(View view, Point start) : base(view, start)
        {
            _view.StatusBarText = "Continue dragging to establish part of image to be cropped";
        }
        protected override void OnSelect(Rectangle rect)
        {
            // The rectangle is converted with RectangleToClient before the crop.
            rect = _view.RectangleToClient(rect);
            _view.Controller.Execute(typeof(Crop), new CropContext(rect));
            _view.CurrentState = new Normal(_view);
        }
    }
}
