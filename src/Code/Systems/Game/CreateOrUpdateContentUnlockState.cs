/*
 * Ensures the content lock state exists at startup and covers every building and terrain type. If
 * the state is missing, the initial state is created. Otherwise, each enum value missing from a
 * loaded dictionary gets Hidden. The component is then replaced so observers see the result.
 */
using System;
using Code.Features;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Ensures every content has a state to be in.
    /// </summary>
    public class CreateOrUpdateContentUnlockState : IInitializeSystem
    {
        readonly Contexts contexts;

        public CreateOrUpdateContentUnlockState(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            if (!contexts.gameMetaState.hasContentLockState)
            {
                GameRules.CreateInitialContentLockState(contexts.gameMetaState);
            }
            else
            {
                var dict = contexts.gameMetaState.contentLockState.LockState;
                // Enum.GetValues also returns the Count member of BuildingType, so Count gets an
                // entry as well.
                foreach (BuildingType b in System.Enum.GetValues(typeof (BuildingType)))
                {
                    if (!dict.ContainsKey(b))
                    {
                        // Existing entries are kept, so states that were loaded are never reset.
                        dict[b] = ContentLock.Hidden;
                    }
                }
                
                var dict2 = contexts.gameMetaState.contentLockState.TerrainState;
                foreach (TerrainType b in System.Enum.GetValues(typeof (TerrainType)))
                {
                    if (!dict2.ContainsKey(b))
                    {
                        dict2[b] = ContentLock.Hidden;
                    }
                }

                // Passes the same dictionary instances back. The replace is what notifies
                // listeners of the new entries.
                contexts.gameMetaState.ReplaceContentLockState(dict, dict2);
            }
        }
    }
}
