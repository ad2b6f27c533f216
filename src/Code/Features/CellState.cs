/*
 * Serializable game component that stores a cell's state as combinable CellStates bit flags.
 */
using Entitas;
using FullSerializer;

namespace Code.Features
{
    [System.Serializable]
    [Game, fsObject("1")]
    public class CellState : IComponent
    {
        public CellStates States;
    }
}
