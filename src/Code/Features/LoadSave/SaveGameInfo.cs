/*
 * Unique meta-state record saved with each game: its start time, its first build and app versions,
 * and the sticky Dirty and Dm flags.
 */
using System;
using Entitas;
using Entitas.CodeGenerator.Api;
using FullSerializer;

namespace Code.Features.LoadSave
{
    [Serializable]
    [fsObject("1")]
    [GameMetaState]
    [Unique]
    public class SaveGameInfo : IComponent
    {
        public DateTimeOffset SaveStart;
        public int InitialBuildVersion;
        public string InitialAppVersion;
        public bool Dirty;
        public bool Dm;
    }
}
