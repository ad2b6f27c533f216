using System;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
    /// <summary>
    /// Rules shared by the cart state machine and the transport schedule: which producer a cart
    /// home collects from, how much a cart carries and how long a trip takes.
    /// </summary>
    public static class ResourceCollectorTools
    {
        /// <summary>
        /// Returns the resource index that carts of _home pick up at _producer, or -1 when they
        /// collect nothing there. A converter only collects from its source building type; any
        /// home collects the first produced resource whose category it accepts.
        /// </summary>
        public static int CollectedResourceIndex(GameEntity _home, GameEntity _producer)
        {
            if (_producer == null || _producer == _home || !_producer.isPlayerOwned || !_producer.hasBuilding
                || !_producer.hasResourceProducer || !_home.hasBuilding)
            {
                return -1;
            }

            var homeType = _home.building.Data;
            if (BalanceTools.IsConverter(homeType) && _producer.building.Data != BalanceTools.ConverterSource(homeType))
            {
                return -1;
            }

            var collected = BalanceTools.CollectedResourceTypesForBuildingType(homeType);
            if (collected == null)
            {
                return -1;
            }

            var production = _producer.resourceProducer.AmountPerSecond;
            for (var i = 0; i < production.Count && i < ResourceTools.NUMRES; i++)
            {
                if (production[i] > 0 && collected.Contains(ResourceTools.RES_CATEGORY[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Amount one cart of _home moves per trip.
        /// </summary>
        public static double CartCapacity(Contexts _contexts, GameEntity _home)
        {
            return BalanceTools.ResourceCollectorCapacity(_home.building.Data, _home.level.Data, _contexts);
        }

        /// <summary>
        /// Cells per second for carts of _home; homes without building data move at 1.
        /// </summary>
        public static float CartSpeed(GameEntity _home)
        {
            if (_home == null || !_home.hasBuilding || !_home.hasLevel)
            {
                return 1f;
            }

            return BalanceTools.WarehouseResourceCollectorSpeed(_home.building.Data, _home.level.Data);
        }

        /// <summary>
        /// Seconds for a round trip of _steps cells each way, including loading and unloading.
        /// </summary>
        public static double TripTime(GameEntity _home, int _steps)
        {
            var balance = BalanceTools.BalanceData;
            return 2.0 * _steps / CartSpeed(_home) + balance.ResourceCollectorLoadTime + balance.ResourceCollectorUnloadTime;
        }

        /// <summary>
        /// The cell a mover stands on. Movers hold fractional grid-space positions, so the position
        /// is rounded (truncation would be wrong for negative coordinates).
        /// </summary>
        public static GridPoint2 ToCell(Vector3 _gridPos)
        {
            return new GridPoint2((int)Math.Round(_gridPos.x), (int)Math.Round(_gridPos.y));
        }

        /// <summary>
        /// Grid-space position of a cell centre, in the layout Position.Pos uses for cells.
        /// </summary>
        public static Vector3 ToGridSpace(GridPoint2 _cell)
        {
            return new Vector3(_cell.X, _cell.Y, 0);
        }
    }
}
