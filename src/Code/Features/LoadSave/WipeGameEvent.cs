/*
 * Game event requesting a game wipe, with a free-text reason.
 */
using Entitas;
namespace Code.Features.LoadSave
{
    [GameEvents]
    public class WipeGameEvent : IComponent
    {
        public string Reason;
    }
}
