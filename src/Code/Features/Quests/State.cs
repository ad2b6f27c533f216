/*
 * Quest lifecycle state, stored as one of six enum values from Hidden through Collected.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class State : IComponent
    {
        public enum States
        {
            Hidden,
            Available,
            Active,
            Finished,
            Collect,
            Collected
        }

        public States Value;
    }
}
