/*
 * View-model component that ties an entity to its per-cell state panel.
 */
using Entitas;
using UnityEngine;

namespace Code.Features
{
    [ViewModel]
    public class CellStateViewLink : IComponent
    {
        public CellStateView View;
    }
}
