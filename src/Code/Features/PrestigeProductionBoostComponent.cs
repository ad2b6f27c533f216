/*
 * Defines a unique flag component that marks the game entity holding the prestige-derived boosts.
 * It also defines a reactive system over the meta-state context. Whenever the prestige component
 * is added or removed, the system recomputes the boost from the current prestige through
 * BalanceTools. A positive result is written as a global production boost and a global cart
 * capacity boost on the flagged entity. Otherwise the flag is cleared.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
#pragma warning disable 0649

    [Game]
    [Unique]
    public class PrestigeProductionBoostComponent : IComponent
    {
    }

#pragma warning restore 0649
}

namespace Code.Features.Quests
{
    public class UpdatePrestigeProductionBoostSystem
        : ReactiveSystem<GameMetaStateEntity>, IInitializeSystem
    {
        readonly Contexts contexts;

        public UpdatePrestigeProductionBoostSystem(Contexts _contexts)
            : base(_contexts.gameMetaState)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<GameMetaStateEntity> GetTrigger(
            IContext<GameMetaStateEntity> _context)
        {
            return _context.CreateCollector(
                GameMetaStateMatcher.Prestige.AddedOrRemoved());
        }

        protected override bool Filter(GameMetaStateEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameMetaStateEntity> _entities)
        {
            // A missing prestige component counts as zero prestige, and the double value is
            // narrowed to float for the balance formula.
            float prestige = contexts.gameMetaState.hasPrestige
                ? (float) contexts.gameMetaState.prestige.Value
                : 0;

            float globalBoost =
                BalanceTools.ComputePrestigeProductionBoost(prestige);

            // Only a strictly positive boost creates the marker entity, so a zero or negative
            // result never leaves boost components in place.
            if (globalBoost > 0)
            {
                // Setting the unique flag creates the marker entity if none exists, so the two
                // replace calls below always have an entity to write to.
                contexts.game.isPrestigeProductionBoost = true;
                // The same factor is applied across every building type and every resource type,
                // using the enum Count values as the range.
                contexts.game.prestigeProductionBoostEntity
                        .ReplaceGlobalProductionBoost(
                            globalBoost,
                            BuildingType.Count,
                            ResourceType.Count);
                contexts.game.prestigeProductionBoostEntity
                        .ReplaceGlobalCartCapacityBoost(
                            globalBoost,
                            BuildingType.Count);
            }
            else
            {
                // Clearing the unique flag removes the marker entity instead of writing a zero
                // boost.
                contexts.game.isPrestigeProductionBoost = false;
            }
        }
    }
}
