/*
 * Attribute tagging a method, property or field with the event names given to its constructor,
 * stored in eventName.
 */
using System;

namespace SSJJ.Event
{

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GenEventable : Attribute
    {
        public string[] eventName { get; private set; }
        public GenEventable(params string[] eventName)
        {
            this.eventName = eventName;
        }
    }

}
