using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
    /// <summary>
    /// Cells the selected cell can be linked to.
    /// </summary>
    [ViewModel, Unique]
    public class SelectedGridCellResourceLinkInfo : IComponent
    {
        public HashSet<GameEntity> ViableTargets;
    }
}
