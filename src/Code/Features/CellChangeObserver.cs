using System;
using Entitas;

namespace Code.Features
{
    /// <summary>
    /// Watches the components of one cell entity and reports every add, removal and replacement
    /// through OnChanged (with the new component for a replacement). Observing another cell drops
    /// the old subscriptions.
    /// </summary>
    public class CellChangeObserver
    {
        public event Action<IComponent> OnChanged;

        private GameEntity cell;

        public void UpdateCellObservation(GameEntity _cell)
        {
            if (_cell == cell)
            {
                return;
            }

            if (cell != null)
            {
                cell.OnComponentAdded -= ComponentChanged;
                cell.OnComponentRemoved -= ComponentChanged;
                cell.OnComponentReplaced -= ComponentReplaced;
            }

            cell = _cell;
            if (cell != null)
            {
                cell.OnComponentAdded += ComponentChanged;
                cell.OnComponentRemoved += ComponentChanged;
                cell.OnComponentReplaced += ComponentReplaced;
            }
        }

        private void ComponentChanged(IEntity _entity, int _index, IComponent _component)
        {
            OnChanged?.Invoke(_component);
        }

        private void ComponentReplaced(IEntity _entity, int _index, IComponent _previousComponent, IComponent _newComponent)
        {
            OnChanged?.Invoke(_newComponent);
        }
    }
}
