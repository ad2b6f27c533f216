/*
 * Serializable game component holding a NextState value of FsmState.
 */
using Entitas;
using FullSerializer;

namespace Code.Features
{
    [Game]
    [fsObject("1")]
    [System.Serializable]
    public class FsmTransition : IComponent
    {
        public FsmData.FsmState NextState;        
    }
}
