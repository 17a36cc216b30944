/*
 * Marker attribute for methods; it has no members.
 */
using System;

namespace ImageEditor.Commands 
{


    [AttributeUsage(AttributeTargets.Method)]
    class WatcherFactoryAttribute : Attribute
    {
    }
}
