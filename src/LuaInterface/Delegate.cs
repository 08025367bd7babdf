/*
 * Combinable injection modes, and event operations: none, add or subtract.
 */
using System;

namespace LuaInterface
{
    /// <summary>
    /// Each value is its own power of two, so modes combine with bitwise OR.
    /// </summary>
    [Flags]
    public enum InjectType
    {
        None = 0,
        After = 1,
        Before = 2,
        Replace = 4,
        ReplaceWithPreInvokeBase = 8,
        ReplaceWithPostInvokeBase = 16,
    }

    public enum EventOp
    {
        None,
        Add,
        Sub,
    }
}
