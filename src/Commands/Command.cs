/*
 * Base for editor actions: each command captures the view and its model at construction and may
 * receive parameters through SetContext. It does its work in Execute, with Unexecute as an
 * optional inverse that does nothing by default. UndoMode reports how the command relates to the
 * undo stacks.
 */
using System.Collections.Generic;

namespace ImageEditor.Commands    
{
    abstract class Command
    {
        protected abstract void Execute();
        protected View _view;
        protected Model _model;
        public Command(View view,UndoOptions undoMode)
        {
            _view = view;
            _model = _view.Model;
            UndoMode = undoMode;
        }
        /// <summary>
        /// Nested, so it can reach the protected Execute and Unexecute; subclasses of Executor
        /// inherit that access.
        /// </summary>
        public class Executor
        {
            protected void Execute(Command command)
            {
                command.Execute();
            }
            protected void Unexecute(Command command)
            {
                command.Unexecute();
            }
        }
        protected virtual void Unexecute()
        {

        }
        public virtual void SetContext(ICommandContext context)
        {
        }
        public enum UndoOptions
        {
            AddToStack,DontAddToStack,ClearStacks
        }
        public virtual UndoOptions UndoMode
        {
            get;
            private set;
        }


    }

    [StateWatcher(typeof(PointerToolWatcher))]
    class SelectionTool:Command
    {
        public SelectionTool(View view):base(view,UndoOptions.DontAddToStack)
        {
        }
        protected override void Execute()
        {
            _view.CurrentState = new ImageEditor.ViewStates.Normal(_view); 
        }
    }
}
