/*
 * Game event carrying a compressed Base64 save string that GameLoadSystem loads.
 */
using Entitas;

namespace Code.Features.LoadSave
{
    [GameEvents]
    public class LoadCustomGameEvent : IComponent
    {
        public string SaveData;
    }
}
