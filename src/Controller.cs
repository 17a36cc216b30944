/*
 * Creates and runs commands by type, keeps the undo and redo stacks, and tracks whether the
 * document is modified. Execute looks up the command's state watcher and skips disabled commands.
 * It then builds the command through a constructor taking the view, passes in the context, runs
 * it, and files it by its undo mode. Watchers are found by reflection and cached per command type
 * with the view attached.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ImageEditor.Commands;

namespace ImageEditor
{
    class Controller: Command.Executor
    {
        View _view;
        Stack<Command> _undoStack = new Stack<Command>();
        Stack<Command> _redoStack = new Stack<Command>();

        //making it dirty
        int _dirtyDepth = 0;
        EventHandler _dirtyChanged;

        Dictionary<Type, StateWatcher> _watchers = new Dictionary<Type, StateWatcher>();

        public Controller(View view)
        {
            _view = view;
            _view.Controller = this;
            Dirty = true;
        }

        delegate void ExecuteDelegate(Type commandType, ICommandContext context);

        public void Execute(Type commandType)
        {
            Execute(commandType, null);
        }

        public void Execute(Type commandType, ICommandContext context)
        {
            // Calls from other threads are queued onto the view's UI thread and return at once,
            // before the command runs.
            if (_view.InvokeRequired)
            {
                _view.BeginInvoke(new ExecuteDelegate(Execute), new object[] { commandType, context });
                return;
            }

            try
            {
                StateWatcher watcher = GetWatcher(commandType);

                if ((watcher!=null)
                    && (!watcher.Enabled))
                {
                    //it should not be executed in this situation
                    return;
                }

                //creating the command
                ConstructorInfo constructor = commandType.GetConstructor(new Type[] { _view.GetType() });
                Command command = constructor.Invoke(new object[] { _view }) as Command;
                command.SetContext(context);

                //executing it
                Execute(command);

                //adding to undo/redo stack
                switch (command.UndoMode)
                {
                    case Command.UndoOptions.AddToStack:
                        _undoStack.Push(command);
                        _redoStack.Clear();
                        IncrementDirtyDepth();
                        break;
                    case Command.UndoOptions.ClearStacks:
                        _undoStack.Clear();
                        _redoStack.Clear();
                        break;
                }
                
            }
            catch (Exception)
            { }
        }

        public void Undo()
        {
            try
            {
                // On an empty stack Pop throws, and the exception is caught, so an undo with
                // nothing to undo does nothing.
                Command cmd = _undoStack.Pop();
                Unexecute(cmd);
                _redoStack.Push(cmd);

                DecrementDirtyDepth();
            }
            catch
            { }

        }

        public void Redo()
        {
            try
            {
                // Likewise, a redo with nothing to redo does nothing.
                Command cmd = _redoStack.Pop();
                Execute(cmd);
                _undoStack.Push(cmd);

                IncrementDirtyDepth();
            }
            catch
            { }
        }

        public bool IsUndoStackEmpty()
        {
            return _undoStack.Count == 0;
        }

        public bool IsRedoStackEmpty()
        {
            return _redoStack.Count == 0;
        }

        public void ClearStacks()
        {
            _undoStack.Clear();
            _redoStack.Clear();
        }

        public StateWatcher GetWatcher(Type command)
        {
            StateWatcher watcher;
            // Only watchers that are found get cached, so a command type without one is searched
            // again on each call; a class attribute takes precedence over a factory method.
            if (!_watchers.TryGetValue(command, out watcher))
            {
                if (WatcherFromClass(command, out watcher)
                    || WatcherFromFactory(command, out watcher))
                {
                    watcher.View = _view;
                    _watchers.Add(command, watcher);
                }
            }

            return watcher;
        }

        bool WatcherFromClass(Type command, out StateWatcher watcher)
        {
            watcher = null;
            object[] attributes = command.GetCustomAttributes(typeof(StateWatcherAttribute), false);
            // Exactly one attribute is required, and the watcher type needs a public parameterless
            // constructor.
            if (attributes.Length == 1)
            {
                StateWatcherAttribute att = attributes[0] as StateWatcherAttribute;
                ConstructorInfo constructor = att.Watcher.GetConstructor(new Type[] { });
                watcher = constructor.Invoke(new object[] { }) as StateWatcher;
                return true;
            }

            return false;
        }

        bool WatcherFromFactory(Type command, out StateWatcher watcher)
        {
            watcher = null;
            // The first public static method marked with the factory attribute is called with no
            // arguments.
            MethodInfo[] methods = command.GetMethods();
            foreach (MethodInfo mi in methods)
            {
                if (mi.IsStatic)
                {
                    object[] attributes = mi.GetCustomAttributes(typeof(WatcherFactoryAttribute), false);
                    if (attributes.Length > 0)
                    {
                        watcher = mi.Invoke(null, new object[] { }) as StateWatcher;
                        return true;
                    }
                }
            }

            return false;
        }

        public event EventHandler DirtyChanged
        {
            add
            {
                _dirtyChanged += value;
            }
            remove
            {
                _dirtyChanged -= value;
            }
        }

        public bool Dirty
        {
            get
            {
                return (_dirtyDepth != 0);
            }
            set
            {
                // Any assignment resets the count, which makes the current undo position the clean
                // point, and raises the change event.
                _dirtyDepth = 0;
                NotifyDirtyChange();
            }
        }

        void DecrementDirtyDepth()
        {
            _dirtyDepth--;
            NotifyDirtyChange();
        }

        void IncrementDirtyDepth()
        {
            _dirtyDepth++;
            NotifyDirtyChange();
        }

        void NotifyDirtyChange()
        {
            // Raises the event whenever the new count lies within -1 to 1, which covers every
            // switch between clean and dirty. For example, going from 0 to 1 or from 1 to 0
            // notifies, 1 to 2 does not, and 2 to 1 notifies although the flag stays the same.
            if ((_dirtyDepth<=1) && (_dirtyDepth>=-1) && (_dirtyChanged!=null))
            {
                _dirtyChanged(this, EventArgs.Empty);
            }
        }
    }
}
