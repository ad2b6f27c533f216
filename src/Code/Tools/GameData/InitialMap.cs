namespace Code.Tools.GameData
{
    /// <summary>
    /// The built-in map, as seen by code that imports Code.Tools.GameData.
    /// </summary>
    public static class InitialMap
    {
        /// <summary>
        /// Version of the built-in map; saves whose MapVersion is lower were made on an older map.
        /// </summary>
        public static int Version
        {
            get { return Code.GameData.InitialMap.Version; }
        }
    }
}
