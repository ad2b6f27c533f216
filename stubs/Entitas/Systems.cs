// Stand-in for Entitas' system interfaces, ReactiveSystem and the Systems container, written from the game's callers.
using System.Collections.Generic;

namespace Entitas
{
    public interface ISystem
    {
    }

    public interface IInitializeSystem : ISystem
    {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem
    {
        void Execute();
    }

    public interface ICleanupSystem : ISystem
    {
        void Cleanup();
    }

    public interface ITearDownSystem : ISystem
    {
        void TearDown();
    }

    /// <summary>
    /// Each Execute passes the entities collected since the last one that pass Filter. Destroyed
    /// entities are passed to Filter too; filters that check isEnabled drop them.
    /// </summary>
    public abstract class ReactiveSystem<TEntity> : IExecuteSystem where TEntity : Entity
    {
        readonly ICollector<TEntity> collector;

        /// <summary>
        /// GetTrigger runs here, before the subclass constructor body.
        /// </summary>
        protected ReactiveSystem(IContext<TEntity> _context)
        {
            collector = GetTrigger(_context);
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> _context);

        protected abstract bool Filter(TEntity _entity);

        protected abstract void Execute(List<TEntity> _entities);

        /// <summary>
        /// The collector is cleared before Execute(list), so changes made there are collected for
        /// the next run.
        /// </summary>
        public void Execute()
        {
            if (collector.collectedEntities.Count == 0)
            {
                return;
            }
            var buffer = new List<TEntity>();
            foreach (var entity in collector.collectedEntities)
            {
                if (Filter(entity))
                {
                    buffer.Add(entity);
                }
            }
            collector.ClearCollectedEntities();
            if (buffer.Count != 0)
            {
                Execute(buffer);
            }
        }
    }

    /// <summary>
    /// Runs its systems in the order added. Loops by index, so a system may re-enter the
    /// container (TearDown/Initialize/Execute) from inside its own Execute.
    /// </summary>
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
        protected readonly List<IInitializeSystem> initializeSystems = new List<IInitializeSystem>();
        protected readonly List<IExecuteSystem> executeSystems = new List<IExecuteSystem>();
        protected readonly List<ICleanupSystem> cleanupSystems = new List<ICleanupSystem>();
        protected readonly List<ITearDownSystem> tearDownSystems = new List<ITearDownSystem>();

        public virtual Systems Add(ISystem _system)
        {
            if (_system is IInitializeSystem initializeSystem)
            {
                initializeSystems.Add(initializeSystem);
            }
            if (_system is IExecuteSystem executeSystem)
            {
                executeSystems.Add(executeSystem);
            }
            if (_system is ICleanupSystem cleanupSystem)
            {
                cleanupSystems.Add(cleanupSystem);
            }
            if (_system is ITearDownSystem tearDownSystem)
            {
                tearDownSystems.Add(tearDownSystem);
            }
            return this;
        }

        public virtual void Initialize()
        {
            for (int i = 0; i < initializeSystems.Count; i++)
            {
                initializeSystems[i].Initialize();
            }
        }

        public virtual void Execute()
        {
            for (int i = 0; i < executeSystems.Count; i++)
            {
                executeSystems[i].Execute();
            }
        }

        public virtual void Cleanup()
        {
            for (int i = 0; i < cleanupSystems.Count; i++)
            {
                cleanupSystems[i].Cleanup();
            }
        }

        public virtual void TearDown()
        {
            for (int i = 0; i < tearDownSystems.Count; i++)
            {
                tearDownSystems[i].TearDown();
            }
        }
    }

    /// <summary>
    /// A named Systems container, the base of the game's features.
    /// </summary>
    public class Feature : Systems
    {
        public readonly string name;

        public Feature(string _name)
        {
            name = _name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
