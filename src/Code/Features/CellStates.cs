using System;

namespace Code.Features
{
    /// <summary>
    /// Flags held by CellState.
    /// </summary>
    [Flags]
    public enum CellStates
    {
        StorageFull = 1
    }
}
