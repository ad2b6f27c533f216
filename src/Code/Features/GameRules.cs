using System;
using System.Collections.Generic;
using Code.Tools;

namespace Code.Features
{
    /// <summary>
    /// Where which building may be built, and the content that is unlocked at the start of a run.
    /// </summary>
    public static class GameRules
    {
        /// <summary>
        /// The flag the build command processor tests. Only its own bit is added, so this is a
        /// no-op if UpgradeExecutable is defined as Executable | Upgradable.
        /// </summary>
        const IsBuildCommandExecutable.State COMMAND_EXECUTABLE = IsBuildCommandExecutable.State.UpgradeExecutable &
            ~(IsBuildCommandExecutable.State.Executable | IsBuildCommandExecutable.State.Upgradable);

        /// <summary>
        /// Buildings placed by the map (shrines, towers): they cannot be built, destroyed, upgraded
        /// or replaced.
        /// </summary>
        public static bool IsPermanentMapBuilding(BuildingType _type)
        {
            return _type == BuildingType.UnlockShrine
                   || _type == BuildingType.UnlockTower
                   || _type == BuildingType.PortalTower;
        }

        /// <summary>
        /// The rule check for building _type on _cell, ignoring cost. Settlement claims land: the
        /// cell must be unlockable (next to the border), its terrain unlocked and not forbidden by a
        /// quest. Other types need owned land whose terrain suits them and unlocked content; the
        /// same type on the cell means an upgrade, another building means the cell is occupied.
        /// </summary>
        public static IsBuildCommandExecutable.State IsBuildingAllowed(Contexts _contexts, GameEntity _cell,
            BuildingType _type)
        {
            if (_cell == null || !_cell.hasTerrain || !IsPlayerBuildable(_type))
            {
                return IsBuildCommandExecutable.State.NotAllowed;
            }

            var existing = _cell.hasBuilding ? _cell.building.Data : BuildingType.None;
            bool emptyLand = existing == BuildingType.None || existing == BuildingType.Settlement;
            IsBuildCommandExecutable.State state = 0;

            if (_contexts.input.hasRestrictBuildInput
                && _contexts.input.restrictBuildInput.Restrictions.Contains(_cell.GetCellPosition()))
            {
                state |= IsBuildCommandExecutable.State.ForbiddenByQuest;
            }

            // Only the first build waits for its construction; upgrades of the same type stack.
            if (_cell.hasConstruction && (_cell.construction.Level == 1 || _cell.construction.Type != _type))
            {
                state |= IsBuildCommandExecutable.State.BuildingInProgress;
            }

            if (_type == BuildingType.Settlement)
            {
                if (_cell.isPlayerOwned)
                {
                    return IsBuildCommandExecutable.State.NotAllowed;
                }

                if (!_cell.IsUnlockable())
                {
                    state |= IsBuildCommandExecutable.State.Locked;
                }

                if (GetLock(_contexts, _cell.terrain.Type) != ContentLock.Unlocked)
                {
                    state |= IsBuildCommandExecutable.State.ContentLocked;
                }

                return Result(state, IsBuildCommandExecutable.State.Executable);
            }

            if (IsPermanentMapBuilding(existing) || _cell.isHidden)
            {
                return IsBuildCommandExecutable.State.NotAllowed;
            }

            // The village is only ever upgraded where it stands.
            if (_type == BuildingType.Village || existing == BuildingType.Village)
            {
                return existing == _type && _cell.isPlayerOwned
                    ? Result(state, IsBuildCommandExecutable.State.Upgradable | IsBuildCommandExecutable.State.Executable)
                    : IsBuildCommandExecutable.State.NotAllowed;
            }

            if (!IsValidTerrain(_type, _cell.terrain.Type))
            {
                return state | IsBuildCommandExecutable.State.InvalidTerrain;
            }

            if (!_cell.isPlayerOwned)
            {
                return state | IsBuildCommandExecutable.State.MissingSettlement;
            }

            var contentLock = GetLock(_contexts, _type);
            if (contentLock == ContentLock.Hidden)
            {
                return IsBuildCommandExecutable.State.NotAllowed;
            }

            if (contentLock != ContentLock.Unlocked)
            {
                state |= IsBuildCommandExecutable.State.ContentLocked;
            }

            if (existing == _type)
            {
                return Result(state, IsBuildCommandExecutable.State.Upgradable | IsBuildCommandExecutable.State.Executable);
            }

            if (!emptyLand)
            {
                // Replacing another building needs a confirmed (forced) command, so it is not
                // Executable; only the command flag lets that confirmed command through.
                return Result(state, IsBuildCommandExecutable.State.OccupiedWithOtherBuilding);
            }

            return Result(state, IsBuildCommandExecutable.State.Executable);
        }

        /// <summary>
        /// The lock state at the start of a run: the food gatherer and grassland are open; what the
        /// map's shrines unlock is hinted; everything else is hidden.
        /// </summary>
        public static void CreateInitialContentLockState(GameMetaStateContext _gameMetaState)
        {
            var buildings = new Dictionary<BuildingType, ContentLock>();
            foreach (BuildingType type in Enum.GetValues(typeof(BuildingType)))
            {
                buildings[type] = ContentLock.Hidden;
            }

            buildings[BuildingType.Foodgatherer] = ContentLock.Unlocked;
            buildings[BuildingType.FoodStore] = ContentLock.Hinted;
            buildings[BuildingType.Hunter] = ContentLock.Hinted;
            buildings[BuildingType.Woodcutter] = ContentLock.Hinted;
            buildings[BuildingType.Shaman] = ContentLock.Hinted;
            buildings[BuildingType.Stockpile] = ContentLock.Hinted;
            buildings[BuildingType.Library] = ContentLock.Hinted;

            var terrains = new Dictionary<TerrainType, ContentLock>();
            foreach (TerrainType type in Enum.GetValues(typeof(TerrainType)))
            {
                terrains[type] = ContentLock.Hidden;
            }

            terrains[TerrainType.Grassland] = ContentLock.Unlocked;
            terrains[TerrainType.Forest] = ContentLock.Hinted;

            _gameMetaState.SetContentLockState(buildings, terrains);
        }

        static bool IsPlayerBuildable(BuildingType _type)
        {
            return _type != BuildingType.Count && !IsPermanentMapBuilding(_type);
        }

        static bool IsValidTerrain(BuildingType _type, TerrainType _terrain)
        {
            switch (_type)
            {
                case BuildingType.Woodcutter:
                case BuildingType.Sawmill:
                    return _terrain == TerrainType.Forest;
                case BuildingType.Foodgatherer:
                case BuildingType.Farm:
                    return _terrain == TerrainType.Grassland;
                default:
                    return _terrain == TerrainType.Grassland || _terrain == TerrainType.Forest;
            }
        }

        static ContentLock GetLock(Contexts _contexts, TerrainType _terrain)
        {
            var meta = _contexts.gameMetaState;
            ContentLock contentLock;
            return meta.hasContentLockState && meta.contentLockState.TerrainState.TryGetValue(_terrain, out contentLock)
                ? contentLock
                : ContentLock.Hidden;
        }

        static ContentLock GetLock(Contexts _contexts, BuildingType _type)
        {
            var meta = _contexts.gameMetaState;
            ContentLock contentLock;
            return meta.hasContentLockState && meta.contentLockState.LockState.TryGetValue(_type, out contentLock)
                ? contentLock
                : ContentLock.Hidden;
        }

        /// <summary>
        /// With no blocking flag the cell gets _allowed plus the command flag; otherwise only the
        /// blocking flags.
        /// </summary>
        static IsBuildCommandExecutable.State Result(IsBuildCommandExecutable.State _blocking,
            IsBuildCommandExecutable.State _allowed)
        {
            return _blocking != 0 ? _blocking : _allowed | COMMAND_EXECUTABLE;
        }
    }
}
