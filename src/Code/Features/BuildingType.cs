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
        Settlement,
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
