/*
 * Action data: quest tags of cells to whitelist for grid input; a null list clears them.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class RestrictCellInputAction : IComponent
    {
        public List<string> Tags;
    }
}
