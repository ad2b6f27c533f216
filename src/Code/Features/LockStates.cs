namespace Code.Features
{
    /// <summary>
    /// Claim state of land the player does not own; a claimed cell has no LockState.
    /// </summary>
    public enum LockStates
    {
        Locked,
        Unlockable
    }
}
