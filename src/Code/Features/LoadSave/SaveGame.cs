using System;
using System.Collections.Generic;
using FullSerializer;

namespace Code.Features.LoadSave
{
    /// <summary>
    /// The save-file root: format version, app version, wall-clock time of saving, and one array
    /// of components per game entity and per meta-state entity.
    /// </summary>
    [Serializable]
    [fsObject("1")]
    public class SaveGame
    {
        public int Version;
        public string AppVersion;
        public DateTimeOffset WallTime;
        public List<object[]> Data;
        /// <summary>
        /// Null in saves older than the meta-state context.
        /// </summary>
        public List<object[]> GameMetaState;
    }
}
