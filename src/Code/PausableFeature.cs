using Entitas;

namespace Code
{
    /// <summary>
    /// A feature for presentation systems (view models, rendering) that skips Execute and Cleanup
    /// while Paused is set.
    /// </summary>
    public class PausableFeature : Feature
    {
        public bool Paused;

        public PausableFeature(string _name) : base(_name)
        {
        }

        public override void Execute()
        {
            if (!Paused)
            {
                base.Execute();
            }
        }

        public override void Cleanup()
        {
            if (!Paused)
            {
                base.Cleanup();
            }
        }
    }
}
