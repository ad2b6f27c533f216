using System;
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
    /// <summary>
    /// For each building type, whether (and if not, why not) it can be built or upgraded on the
    /// selected cell, for the upgrade amount Amount.
    /// </summary>
    [Input]
    [Unique]
    public class IsBuildCommandExecutable : IComponent
    {
        /// <summary>
        /// Combined with | and tested with &amp;, so every member is its own bit.
        /// </summary>
        [Flags]
        public enum State
        {
            Executable = 1,
            Upgradable = 2,
            UpgradeExecutable = 4,
            BuildingInProgress = 8,
            ContentLocked = 16,
            ForbiddenByQuest = 32,
            InvalidTerrain = 64,
            Locked = 128,
            MissingSettlement = 256,
            NotAllowed = 512,
            OccupiedWithOtherBuilding = 1024
        }

        public Dictionary<BuildingType, State> IsExecutable;
        public int Amount;
    }

    /// <summary>
    /// Present while the selected cell may be demolished.
    /// </summary>
    [Input]
    [Unique]
    public class IsDestroyCommandExecutable : IComponent
    {
    }

    /// <summary>
    /// Upgrade amount chosen in the UI; int.MaxValue means as many as affordable.
    /// </summary>
    [Input]
    [Unique]
    public class SelectedUpgradeAmount : IComponent
    {
        public int Amount;
    }
}
