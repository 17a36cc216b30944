/*
 * Attaches to a command class the StateWatcher type that decides its enabled and checked state.
 */
using System; 

namespace ImageEditor.Commands 
{
    [AttributeUsage(AttributeTargets.Class)]
    class StateWatcherAttribute:Attribute
    {
        public StateWatcherAttribute(
            Type watcher)
        {
            Watcher = watcher;
        }
        public Type Watcher
        {
            get;
            set;
        }
    }
}
