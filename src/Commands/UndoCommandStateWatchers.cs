/*
 * Enable the undo or redo command only while the controller's matching stack holds at least one
 * entry.
 */
namespace ImageEditor.Commands 
{
    class UndoStateWatcher : StateWatcher
    {
        protected override bool IsEnabled()
        {
            return !View.Controller.IsUndoStackEmpty();
        }
    }
    class RedoStateWatcher : StateWatcher
    {
        protected override bool IsEnabled()
        {
            return !View.Controller.IsRedoStackEmpty();
        }
    }


}
