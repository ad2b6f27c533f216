/*
 * Serializable game component holding a state-machine entity's current state and machine type;
 * ReactiveFsmTransitionSystem.SwitchState replaces it.
 */
using Entitas;
using FullSerializer;

namespace Code.Features
{
    [Game]
    [fsObject("1")]
    [System.Serializable]
    public class FsmData : IComponent
    {
        public enum FsmState
        {
            Init,
            Wait,
            GotoTarget,
            GotoHome,
            Load,
            Unload,
        }

        public enum FsmType
        {
            ResourceCollector,
        }

        public FsmState State;
        public FsmType Type;
    }
}
