/*
 * Unique serialized meta-state component that holds one lock state per building type and one per
 * terrain type.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;

#pragma warning disable 1591

namespace Code.Features
{
    [System.Serializable, GameMetaState, Unique, FullSerializer.fsObject("1")]
    public class ContentLockState : IComponent
    {
        public Dictionary<BuildingType, ContentLock> LockState;
        public Dictionary<TerrainType, ContentLock> TerrainState;
    }
}
