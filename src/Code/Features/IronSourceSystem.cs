/*
 * Connects IronSource rewarded video ads to the game state. Initialize subscribes handlers to the
 * SDK's static events and sets the RewardedVideoAvailable flag from the current availability;
 * TearDown removes the same handlers. Each added ShowRewardedAdRequest entity triggers Execute,
 * which maps the request to a placement and shows the ad. The rewarded callback for the Startup
 * placement then marks the pending fast-forward result as doubled, and every SDK callback is also
 * logged to Firebase.
 */
using Entitas;
using Entitas.CodeGenerator.Api;
using System.Collections.Generic;

namespace Code.Features
{
    /// <summary>
    /// Unique app-state flag that mirrors whether a rewarded video can be shown; the availability
    /// handler sets and clears it.
    /// </summary>
    [AppState]
    [Unique]
    class RewardedVideoAvailable : IComponent
    {

    }
    /// <summary>
    /// Event flag that asks for a rewarded ad; other components on the same entity decide the
    /// placement.
    /// </summary>
    [GameEvents]
    class ShowRewardedAdRequest : IComponent
    {

    }



    public class IronSourceSystem : ReactiveSystem<GameEventsEntity>, IInitializeSystem, ITearDownSystem
    {
        private readonly Contexts contexts;
        /// <summary>
        /// Guards TearDown so handlers are removed only after Initialize has added them.
        /// </summary>
        private bool subscribed;

        public const string PLACEMENT_STARTUP = "Startup";

        public IronSourceSystem(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
            subscribed = true;
            // Availability is polled once and passed through the normal handler, so the flag is
            // correct before the SDK raises its first change event.
            bool available = IronSource.Agent.isRewardedVideoAvailable();
            RewardedVideoAvailabilityChangedEvent(available);
        }

        public void TearDown()
        {
            if (!subscribed)
                return;
            IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
            subscribed = false;
        }

        protected override Collector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> _context)
        {
            return _context.CreateCollector(GameEventsMatcher.ShowRewardedAdRequest, GroupEvent.Added);
        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEventsEntity> _entities)
        {
            foreach(GameEventsEntity entity in _entities)
            {
                // Only entities carrying a fast-forward result map to a placement; any other
                // request logs an error and is shown with a null placement.
                string placement = null;
                if (entity.hasFastforwardResultEvent)
                {
                    placement = PLACEMENT_STARTUP;
                }
                else
                {
                    UnityEngine.Debug.LogError("Unknown ad placement " + entity.ToString());
                }
                IronSource.Agent.showRewardedVideo(placement);
            }
        }

        private void RewardedVideoAdRewardedEvent(IronSourcePlacement _obj)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Rewarded_Video_Reward", "Placement", _obj.getPlacementName());
            // The placement name reported by the SDK decides which reward is granted.
            if (_obj.getPlacementName() == PLACEMENT_STARTUP)
            {
                // The fast-forward result is unique in the gameEvents context. It is replaced with
                // the same resources and timespan and with the last flag set to true, and nothing
                // happens if it has already been removed.
                if (contexts.gameEvents.hasFastforwardResultEvent)
                {
                    FastforwardResultEvent ffev = contexts.gameEvents.fastforwardResultEventEntity.fastforwardResultEvent;
                    contexts.gameEvents.ReplaceFastforwardResultEvent(
                        ffev.ResourcesGained, ffev.ResourcesProducedPerCell, ffev.TimespanSeconds, true);
                }
            }
        }

        private void RewardedVideoAdOpenedEvent()
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Rewarded_Video_Opened");
        }

        private void RewardedVideoAdClosedEvent()
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Rewarded_Video_Closed");
        }

        private void RewardedVideoAvailabilityChangedEvent(bool _obj)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Rewarded_Video_Avail", "Avail", _obj.ToString());
            // Setting this flag property adds or removes the unique RewardedVideoAvailable
            // component.
            contexts.appState.isRewardedVideoAvailable = _obj;
        }

        private void RewardedVideoAdStartedEvent()
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Rewarded_Video_Started");
        }

        private void RewardedVideoAdEndedEvent()
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Rewarded_Video_Ended");
        }

        private void RewardedVideoAdShowFailedEvent(IronSourceError _obj)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Rewarded_Video_Error", "Error", _obj.getErrorCode());
        }
    }
}
