/*
 * Abstract base for state-machine systems of one FsmType, with subclasses supplying the trigger.
 * It tracks which entities of its type currently have FsmData, calling the virtual RegisterEnty
 * and UnregisterEnty hooks as they gain and lose it. SwitchState changes an entity's state and
 * reports the change through StateSwitched.
 */
using System.Collections.Generic;
using Entitas;

namespace Code.Features
{
    public abstract class ReactiveFsmTransitionSystem : ReactiveSystem<GameEntity>
    {
        private readonly FsmData.FsmType fsmType;
        private readonly HashSet<GameEntity> registeredFsmEnties = new HashSet<GameEntity>();

        protected Contexts contexts;

        protected ReactiveFsmTransitionSystem(Contexts _contexts, FsmData.FsmType _type) : base(_contexts.game)
        {
            contexts = _contexts;
            fsmType = _type;
        }

        protected override bool Filter(GameEntity _entity)
        {
            // Entities without FsmData pass the filter so that ones which lost it can be
            // unregistered.
            return !_entity.hasFsmData || _entity.fsmData.Type == fsmType;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var entity in _entities)
            {
                if (!entity.hasFsmData)
                {
                    if (registeredFsmEnties.Contains(entity))
                    {
                        UnregisterEnty(entity);
                    }

                    continue;
                }

                if (entity.hasFsmData && !registeredFsmEnties.Contains(entity))
                {
                    RegisterEnty(entity);
                }
            }
        }

        protected virtual void RegisterEnty(GameEntity _entity)
        {
            registeredFsmEnties.Add(_entity);
        }

        protected virtual void UnregisterEnty(GameEntity _entity)
        {
            registeredFsmEnties.Remove(_entity);
        }

        protected void SwitchState(GameEntity _entity, FsmData.FsmState _next)
        {
            var old = _entity.fsmData.State;

            // Switching to the current state is a no-op: there is no replace and no StateSwitched
            // call.
            if (_next == old)
            {
                return;
            }

            // Writes this system's fsmType alongside the new state, then notifies subclasses of
            // both the old and new state.
            _entity.ReplaceFsmData(_next, fsmType);
            StateSwitched(_entity, old, _next);
        }

        protected virtual void StateSwitched(GameEntity _entity, FsmData.FsmState _old, FsmData.FsmState _new)
        {
        }
    }
}
