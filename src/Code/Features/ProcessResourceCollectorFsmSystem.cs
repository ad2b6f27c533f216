using System.Collections.Generic;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Features
{
    /// <summary>
    /// The cart state machine: Init -> Wait -> GotoTarget -> Load -> GotoHome -> Unload -> Wait.
    /// It wakes on a state change, a requested FsmTransition, the end of a grid move
    /// (GridMoverDestination removed) and the end of a timer (Waiting removed). Every step looks
    /// only at the current state and components, so a spurious wake-up (e.g. after loading a save)
    /// does nothing wrong.
    /// </summary>
    public class ProcessResourceCollectorFsmSystem : ReactiveFsmTransitionSystem
    {
        /// <summary>
        /// How long an idle cart waits before it looks for a full enough producer again.
        /// </summary>
        private const float IDLE_RECHECK_SECONDS = 1f;

        public ProcessResourceCollectorFsmSystem(Contexts _contexts)
            : base(_contexts, FsmData.FsmType.ResourceCollector)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return new Collector<GameEntity>(
                new[]
                {
                    _context.GetGroup(GameMatcher.FsmData),
                    _context.GetGroup(GameMatcher.FsmTransition),
                    _context.GetGroup(GameMatcher.GridMoverDestination),
                    _context.GetGroup(GameMatcher.Waiting)
                },
                new[] { GroupEvent.Added, GroupEvent.Added, GroupEvent.Removed, GroupEvent.Removed });
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            base.Execute(_entities);

            foreach (var cart in _entities)
            {
                if (!cart.isEnabled || !cart.hasFsmData || !cart.hasResourceCollector)
                {
                    continue;
                }

                if (cart.hasFsmTransition)
                {
                    var next = cart.fsmTransition.NextState;
                    cart.RemoveFsmTransition();
                    SwitchState(cart, next);
                    continue;
                }

                Step(cart);
            }
        }

        private void Step(GameEntity _cart)
        {
            switch (_cart.fsmData.State)
            {
                case FsmData.FsmState.Init:
                    SwitchState(_cart, FsmData.FsmState.Wait);
                    break;

                case FsmData.FsmState.Wait:
                    if (!_cart.isWaiting)
                    {
                        ChooseTarget(_cart);
                    }

                    break;

                case FsmData.FsmState.GotoTarget:
                    if (!_cart.hasGridMoverDestination)
                    {
                        SwitchState(_cart, FsmData.FsmState.Load);
                    }

                    break;

                case FsmData.FsmState.Load:
                    if (!_cart.isWaiting)
                    {
                        Load(_cart);
                        SwitchState(_cart, FsmData.FsmState.GotoHome);
                    }

                    break;

                case FsmData.FsmState.GotoHome:
                    if (!_cart.hasGridMoverDestination)
                    {
                        SwitchState(_cart, FsmData.FsmState.Unload);
                    }

                    break;

                case FsmData.FsmState.Unload:
                    if (!_cart.isWaiting)
                    {
                        Unload(_cart);
                        SwitchState(_cart, FsmData.FsmState.Wait);
                    }

                    break;
            }
        }

        /// <summary>
        /// Entry actions. Moves start by setting GridMoverDestination; load and unload run a timer.
        /// </summary>
        protected override void StateSwitched(GameEntity _entity, FsmData.FsmState _old, FsmData.FsmState _new)
        {
            switch (_new)
            {
                case FsmData.FsmState.GotoHome:
                    _entity.ReplaceGridMoverDestination(_entity.resourceCollector.Home);
                    break;

                case FsmData.FsmState.Load:
                    StartTimer(_entity, BalanceTools.BalanceData.ResourceCollectorLoadTime);
                    break;

                case FsmData.FsmState.Unload:
                    StartTimer(_entity, BalanceTools.BalanceData.ResourceCollectorUnloadTime);
                    break;
            }
        }

        /// <summary>
        /// Sends the cart to the route producer with the highest fill ratio, provided it is at least
        /// ResourceCollectorTargetCellMinimumFillRatio; otherwise the cart checks again later.
        /// </summary>
        private void ChooseTarget(GameEntity _cart)
        {
            var collector = _cart.resourceCollector;
            var home = contexts.game.GetGridEntity(collector.Home);
            var minRatio = BalanceTools.BalanceData.ResourceCollectorTargetCellMinimumFillRatio;

            var bestRatio = -1.0;
            var best = default(GridPoint2);
            if (home != null && collector.Route != null)
            {
                foreach (var pos in collector.Route)
                {
                    var producer = contexts.game.GetGridEntity(pos);
                    var resIndex = ResourceCollectorTools.CollectedResourceIndex(home, producer);
                    if (resIndex < 0 || !producer.hasResourceTable || !producer.hasResourceLimitTable)
                    {
                        continue;
                    }

                    var max = producer.resourceLimitTable.Max[resIndex];
                    var ratio = max > 0 ? producer.resourceTable.Amount[resIndex] / max : 0;
                    if (ratio >= minRatio && ratio > bestRatio)
                    {
                        bestRatio = ratio;
                        best = pos;
                    }
                }
            }

            if (bestRatio < 0)
            {
                StartTimer(_cart, IDLE_RECHECK_SECONDS);
                return;
            }

            _cart.ReplaceGridMoverDestination(best);
            SwitchState(_cart, FsmData.FsmState.GotoTarget);
        }

        /// <summary>
        /// Takes up to one cart load of the collected resource from the producer the cart stands on.
        /// Nothing taken means no packet, and the cart drives home empty.
        /// </summary>
        private void Load(GameEntity _cart)
        {
            var collector = _cart.resourceCollector;
            var home = contexts.game.GetGridEntity(collector.Home);
            var cell = ResourceCollectorTools.ToCell(_cart.position.Pos);
            var producer = contexts.game.GetGridEntity(cell);
            if (home == null || !home.hasResourceCollectorHome)
            {
                return;
            }

            var resIndex = ResourceCollectorTools.CollectedResourceIndex(home, producer);
            if (resIndex < 0 || !producer.hasResourceTable)
            {
                return;
            }

            var amount = EconomyUtils.TrySpendFromCellAndSendEvents(contexts,
                ResourceCollectorTools.CartCapacity(contexts, home), resIndex, producer, cell);
            if (amount <= 0)
            {
                return;
            }

            if (_cart.hasResourcePacket)
            {
                _cart.ReplaceResourcePacket(collector.Home, amount, (ResourceType)resIndex);
            }
            else
            {
                _cart.AddResourcePacket(collector.Home, amount, (ResourceType)resIndex);
            }
        }

        /// <summary>
        /// Hands the packet to the home: a converter's inbox, otherwise the home's storage, which
        /// makes it globally available.
        /// </summary>
        private void Unload(GameEntity _cart)
        {
            if (!_cart.hasResourcePacket)
            {
                return;
            }

            var packet = _cart.resourcePacket;
            var home = contexts.game.GetGridEntity(_cart.resourceCollector.Home);
            if (home != null && home.isPlayerOwned)
            {
                if (home.hasResourceConverter)
                {
                    var converter = home.resourceConverter;
                    converter.ResourceInbox[(int)packet.Type] += packet.Amount;
                    // Replaced with its own lists so the converter systems see the new inbox.
                    home.ReplaceResourceConverter(converter.ResourceInbox, converter.ConsumptionPerSecond,
                        converter.SupplyCommitment);
                }
                else
                {
                    EconomyUtils.TryStoreInCell(contexts, home, packet.Amount, (int)packet.Type,
                        packet.GoalPos, packet.GoalPos, false);
                }
            }

            _cart.RemoveResourcePacket();
        }

        private void StartTimer(GameEntity _cart, float _seconds)
        {
            var now = contexts.game.hasCurrentTime ? contexts.game.currentTime.Time : 0f;
            if (_cart.hasTimestamp)
            {
                _cart.ReplaceTimestamp(now, 0, now + _seconds);
            }
            else
            {
                _cart.AddTimestamp(now, 0, now + _seconds);
            }

            _cart.isWaiting = true;
        }
    }
}
