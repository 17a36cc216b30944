/*
 * Shows the pointer tool as checked while the view is in the Normal, MovingSelection or
 * ResizingSelection state.
 */
using System.Windows.Forms;
using ImageEditor.Properties;

namespace ImageEditor.Commands 
{
    class PointerToolWatcher : StateWatcher
    {
        protected override bool IsChecked()
        {
            return View.CurrentState is 
                ImageEditor.ViewStates.Normal ||
            View.CurrentState is 
            ImageEditor.ViewStates.MovingSelection||
            View.CurrentState is 
            ImageEditor.ViewStates.ResizingSelection;


        }
    }
}
