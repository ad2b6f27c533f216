/*
 * Seeds the prestige total and the seven-field prestige-gained-on-reset view model with zeros at
 * initialization, and leaves either one alone if it already exists.
 */
using Entitas;

namespace Code.Features
{
    public class CreatePrestigeSystem : IInitializeSystem
    {
        readonly Contexts contexts;

        public CreatePrestigeSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            if (!contexts.gameMetaState.hasPrestige)
            {
                contexts.gameMetaState.SetPrestige(0);
            }

            if (!contexts.viewModel.hasPrestigeGainedOnReset)
            {
                // Both components are unique, so this creates their entities; later reactive
                // systems replace the values on these entities.
                contexts.viewModel.SetPrestigeGainedOnReset(0, 0, 0, 0, 0, 0, 0);
            }
        }
    }
}
