namespace Code.Features
{
    /// <summary>
    /// Building kinds. ToString gives mesh names, UI headlines and tutorial tags, so a rename
    /// breaks them. Count is the sentinel for "no building / all buildings".
    /// </summary>
    public enum BuildingType
    {
        /// <summary>
        /// No building on the cell.
        /// </summary>
        None,
        NotSet = None,
        /// <summary>
        /// Claimed land with no building on it: the same value as None, so the build list opens
        /// on it and a building needs no replace confirmation.
        /// </summary>
        Settlement = None,
        Village,
        Woodcutter,
        Sawmill,
        Foodgatherer,
        Hunter,
        Shaman,
        FoodStore,
        Stockpile,
        Library,
        Farm,
        UnlockShrine,
        UnlockTower,
        PortalTower,
        Count
    }
}
