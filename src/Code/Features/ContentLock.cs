namespace Code.Features
{
    /// <summary>
    /// Unlock state of a building or terrain type in the build list.
    /// </summary>
    public enum ContentLock
    {
        Hidden,
        Hinted,
        Unlocked
    }
}
