using Entitas;

namespace Code
{
    /// <summary>
    /// A feature whose Execute and Cleanup are skipped while the simulation is frozen for saving,
    /// so the background save sees a still state and spent events stay alive until it ends.
    /// Initialize and TearDown always run, as reset and load call them directly.
    /// </summary>
    public class FreezableFeature : Feature
    {
        private readonly Contexts contexts;

        public FreezableFeature(string _name, Contexts _contexts) : base(_name)
        {
            contexts = _contexts;
        }

        public override void Execute()
        {
            if (!contexts.appState.isFreezeSimForSaving)
            {
                base.Execute();
            }
        }

        public override void Cleanup()
        {
            if (!contexts.appState.isFreezeSimForSaving)
            {
                base.Cleanup();
            }
        }
    }
}
