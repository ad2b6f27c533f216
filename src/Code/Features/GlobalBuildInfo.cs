/*
 * Singleton view-model component holding the build menu list; each Entry has a building type, list
 * position, cost, content lock state and affordability flag.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
    [ViewModel, Unique]
    public class GlobalBuildInfo : IComponent
    {
        public List<Entry> BuildInfos;

        public class Entry
        {
            public BuildingType Type;
            public int Index;
            public List<double> Cost;
            public ContentLock LockState;
            public bool EnoughResources;
        }
    }
}
