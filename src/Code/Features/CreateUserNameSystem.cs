/*
 * Gives the app state a default player name of guest at initialization and leaves any existing
 * name unchanged.
 */
using Entitas;
using Firebase.Auth;

// ReSharper disable once CheckNamespace

namespace Code.Features
{

    public class CreateUserNameSystem : IInitializeSystem
    {
        private readonly Contexts contexts;
        

        public CreateUserNameSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            if (!contexts.appState.hasPlayerName)
            {
                contexts.appState.SetPlayerName("guest");
            }
        }
    }
}
