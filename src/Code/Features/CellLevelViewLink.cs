/*
 * View-model component that ties an entity to its level label view.
 */
using Entitas;
using UnityEngine;

namespace Code.Features
{
    [ViewModel]
    public class CellLevelViewLink : IComponent
    {
        public CellLevelView View;
    }
}
