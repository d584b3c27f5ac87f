/*
 * XLua code-generation flags, lazy member kinds numbered 0 to 5, and RawObject, which exposes an
 * underlying Target.
 */
using System;

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
        /// <summary>
        /// Marked obsolete, so any use draws a compiler warning pointing to GCOptimizeAttribute.
        /// </summary>
        [System.ObsoleteAttribute("use GCOptimizeAttribute instead")]
        GCOptimize = 1
    }

    public enum LazyMemberTypes
    {
        Method = 0,
        FieldGet = 1,
        FieldSet = 2,
        PropertyGet = 3,
        PropertySet = 4,
        Event = 5
    }

    public interface RawObject
    {
        object Target { get; }
    }
}
