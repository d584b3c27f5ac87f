/*
 * Combinable [Flags] options: Default sets no bit and PackAsTable sets the lowest bit.
 */
using System;

namespace XLua {
    [Flags]
    public enum OptimizeFlag
    {
        Default = 0,
        PackAsTable = 1
    }
}
