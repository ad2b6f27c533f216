/*
 * Field-less serializable game-context component, set on cells the player has built on.
 */
using Entitas;
using FullSerializer;

namespace Code.Features
{
    [System.Serializable]
    [Game]
    [fsObject("1")]
    public class PlayerOwned : IComponent
    {
    }
}
