using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
    [ViewModel, Unique]
    public class SelectedBuildTypeForConstruction : IComponent
    {
        /// <summary>
        /// Count means no type is selected; the highlight is then cleared.
        /// </summary>
        public BuildingType Type;
    }
}
