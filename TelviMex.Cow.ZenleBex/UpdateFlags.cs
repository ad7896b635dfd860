/*
 * Change kinds combined as bit flags with OR, where Anything sets all five bits, totaling 31.
 */
using System;

namespace TelviMex.Cow.ZenleBex
{
    // 更新フラグ
    [Flags()]
    public enum UpdateFlags
    {
        None = 0,
        DirectoryChanged = 1,
        LocationChanged = 2,
        ItemAdded = 4,
        ItemRemoved = 8,
        ItemChanged = 16,
        Anything = DirectoryChanged | LocationChanged | ItemAdded | ItemRemoved | ItemChanged,
    }
}
