/*
 * Reports player progress, quest activity, ad clicks, resets and frame-rate figures to several
 * analytics services (Firebase, Google Analytics, Unity Analytics and Fabric Answers). Initialize
 * sends the starting user properties and a Main screen hit, then attaches one handler per event to
 * an Entitas group's OnEntityAdded, so most reporting happens in those callbacks and not in
 * Execute. The reactive part reacts only to tick events and sends FPS statistics at most once
 * every two minutes. TearDown forces a final FPS report and flushes Unity Analytics. All handlers
 * share one scratch dictionary, and timing hits use milliseconds since the recorded save start
 * when there is one.
 */
using Entitas;
using System;
using System.Collections.Generic;
using Code.Features;

namespace Code.Features
{
    public class AnalyticsSystem : ReactiveSystem<GameEventsEntity>, IInitializeSystem, ITearDownSystem
    {
        private readonly Contexts contexts;
        /// <summary>
        /// Scratch parameter map shared by every handler and by ReportFps; each use starts with
        /// Clear, so values never carry over from one event to the next.
        /// </summary>
        private Dictionary<string, object> analyticsEvent = new Dictionary<string, object>();

        /// <summary>
        /// Starts at -15, so the first FPS report can happen once realtimeSinceStartup passes 105
        /// seconds (105 - (-15) = 120) instead of a full two minutes after launch.
        /// </summary>
        private float lastFpsSubmit = -15f;

        public AnalyticsSystem(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }

        /// <summary>
        /// Milliseconds used as the value of Google Analytics timing hits. With save info it is
        /// wall-clock time since SaveStart, so it spans sessions; without save info it falls back
        /// to time since this launch, e.g. 12.5 s gives 12500.
        /// </summary>
        long MsecTimeSinceFirstStart()
        {
            if (contexts.gameMetaState.hasSaveGameInfo)
            {
                return (long)(DateTimeOffset.Now - contexts.gameMetaState.saveGameInfo.SaveStart).TotalMilliseconds;
            }

            return (long)(UnityEngine.Time.realtimeSinceStartup * 1000);
        }

        public void Initialize()
        {
            // The GA prefab is loaded from Resources only when no instance exists; the LogScreen
            // calls below dereference GoogleAnalyticsV4.instance, so they depend on the
            // instantiated prefab setting it.
            if (GoogleAnalyticsV4.instance == null)
            {
                var prefab = UnityEngine.Resources.Load<GoogleAnalyticsV4>("GAv4").gameObject;
                UnityEngine.Object.Instantiate(prefab);
            }
            // These values are read once here; the DungeonMaster handler below reuses these
            // captured locals, so it reports land, prestige and resets as they were at Initialize,
            // while metric 4 re-reads maxLand on each call.
            int landTotal = contexts.game.GetGroup(GameMatcher.PlayerOwned).count;
            Firebase.Analytics.FirebaseAnalytics.SetUserProperty("LandTotal", landTotal.ToString());
            // Prestige defaults to 0 for the metrics when the component is missing, but the user
            // property is only set when the component exists.
            double prestige = contexts.gameMetaState.hasPrestige ? contexts.gameMetaState.prestige.Value : 0;
            if (contexts.gameMetaState.hasPrestige)
            {
                Firebase.Analytics.FirebaseAnalytics.SetUserProperty("Prestige", prestige.ToString());
            }
            if (contexts.appState.isDungeonMaster)
            {
                Firebase.Analytics.FirebaseAnalytics.SetUserProperty("DungeonMaster", "true");
            }
            // Resets works the same way: 0 for metric 3 when absent, and the property is only set
            // when present.
            int resets = 0;
            if (contexts.gameMetaState.hasResets)
            {
                resets = contexts.gameMetaState.resets.Value;
                Firebase.Analytics.FirebaseAnalytics.SetUserProperty("Resets", resets.ToString());
            }
            // Custom metrics 1 to 4 carry land owned, prestige, resets and max land, and dimension
            // 1 separates DM from USER. maxLand is read without a has check, so the MaxLand
            // component must exist before Initialize runs.
            GoogleAnalyticsV4.instance.LogScreen(new AppViewHitBuilder()
                .SetScreenName("Main")
                .SetCustomMetric(1, landTotal.ToString())
                .SetCustomMetric(2, prestige.ToString())
                .SetCustomMetric(3, resets.ToString())
                .SetCustomMetric(4, contexts.gameMetaState.maxLand.Value.ToString())
                .SetCustomDimension(1, contexts.appState.isDungeonMaster ? "DM" : "USER"));
            // Becoming dungeon master mid-session re-sends the property and a fresh Main screen
            // hit, so later hits carry the DM dimension.
            contexts.appState.GetGroup(AppStateMatcher.DungeonMaster).OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                Firebase.Analytics.FirebaseAnalytics.SetUserProperty("DungeonMaster", "true");
                GoogleAnalyticsV4.instance.LogScreen(new AppViewHitBuilder()
                    .SetScreenName("Main")
                    .SetCustomMetric(1, landTotal.ToString())
                    .SetCustomMetric(2, prestige.ToString())
                    .SetCustomMetric(3, resets.ToString())
                    .SetCustomMetric(4, contexts.gameMetaState.maxLand.Value.ToString())
                    .SetCustomDimension(1, contexts.appState.isDungeonMaster ? "DM" : "USER"));
            };

            contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.QuestId, QuestMatcher.Complete)).OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                // Only completions not yet marked Seen are reported.
                if (_entity.complete.Seen)
                {
                    return;
                }

                Firebase.Analytics.FirebaseAnalytics.LogEvent("QuestComplete", "Id", _entity.questId.Value);
                // The id is also sent as its own event name, e.g. quest "q3" becomes event
                // "QC_q3", so each quest gets a separate event count.
                Firebase.Analytics.FirebaseAnalytics.LogEvent("QC_" + _entity.questId.Value);
                analyticsEvent.Clear();
                analyticsEvent["Id"] = _entity.questId.Value;
                UnityEngine.Analytics.Analytics.CustomEvent("QuestComplete", analyticsEvent);

                GoogleAnalyticsV4.instance.LogEvent("Quest", "Complete", _entity.questId.Value, 1);
                // The timing hit records how long after first start the quest was completed,
                // labelled with the quest id.
                GoogleAnalyticsV4.instance.LogTiming("Quest", MsecTimeSinceFirstStart(), "Complete", _entity.questId.Value);
            };

            // Matches conditions that are fulfilled and still listening and have no
            // ParentCondition, so only top-level conditions are reported as steps and nested
            // sub-conditions are not.
            contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.ConditionId, QuestMatcher.ConditionFulfilled, QuestMatcher.Listening)
                .NoneOf(QuestMatcher.ParentCondition))
                .OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                // Reported under the step id the condition refers to, not under the condition id.
                Firebase.Analytics.FirebaseAnalytics.LogEvent("StepTriggered", "Id", _entity.stepIdRef.Value);
                GoogleAnalyticsV4.instance.LogEvent("Quest", "Step", _entity.stepIdRef.Value, 1);
                GoogleAnalyticsV4.instance.LogTiming("Quest", MsecTimeSinceFirstStart(), "Step", _entity.stepIdRef.Value);
            };

            // Both components on one entity mean an ad was requested for a fast-forward result;
            // the click is counted only while the offline doubler is not yet active.
            contexts.gameEvents.GetGroup(GameEventsMatcher.AllOf(GameEventsMatcher.FastforwardResultEvent, GameEventsMatcher.ShowRewardedAdRequest))
                .OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                if (!_entity.fastforwardResultEvent.IsDoubleActive)
                {
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("Ad_OfflineDoublerClicked");
                    UnityEngine.Analytics.Analytics.CustomEvent("Ad_OfflineDoublerClicked");
                }
            };

            contexts.gameEvents.GetGroup(GameEventsMatcher.AllOf(GameEventsMatcher.ResetGameEvent))
                .OnEntityAdded += (_group, _entity, _index, _component) =>
                {
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("ResetGame");
                    UnityEngine.Analytics.Analytics.CustomEvent("ResetGame");
                    // Falls back to 1 when no reset count is stored, so the timing label is always
                    // a number.
                    int resetCount = contexts.gameMetaState.hasResets ? contexts.gameMetaState.resets.Value : 1;
                    GoogleAnalyticsV4.instance.LogEvent("Progress", "ResetGame", "ResetGame", 1);
                    GoogleAnalyticsV4.instance.LogTiming("Progress", MsecTimeSinceFirstStart(), "ResetGame", resetCount.ToString());

                };

            // Updates the Prestige user property and logs an event each time a Prestige component
            // is added to a meta-state entity.
            contexts.gameMetaState.GetGroup(GameMetaStateMatcher.AllOf(GameMetaStateMatcher.Prestige))
            .OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                Firebase.Analytics.FirebaseAnalytics.SetUserProperty("Prestige", _entity.prestige.Value.ToString());
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Prestige", "Prestige", _entity.prestige.Value);
                analyticsEvent.Clear();
                analyticsEvent["Prestige"] = _entity.prestige.Value;
                UnityEngine.Analytics.Analytics.CustomEvent("Prestige", analyticsEvent);
            };

            // A tile is reported as claimed only if it carries a tracking id; the id goes into a
            // parameter and also into an event name prefixed with "TC_".
            contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.TrackingId, GameMatcher.PlayerOwned)).OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent("TileClaimed", "Id", _entity.trackingId.Id);
                Firebase.Analytics.FirebaseAnalytics.LogEvent("TC_" + _entity.trackingId.Id);
                analyticsEvent.Clear();
                analyticsEvent["Id"] = _entity.trackingId.Id;
                UnityEngine.Analytics.Analytics.CustomEvent("TileClaimed", analyticsEvent);
            };

            // _group.count here already includes the new entity, so it is the current number of
            // owned tiles; e.g. claiming a seventh tile sends 7 and a Fabric level named "TL_7".
            contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerOwned)).OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent("LandTotal", "Amount", _group.count);
                string amount = _group.count.ToString();
                Firebase.Analytics.FirebaseAnalytics.SetUserProperty("LandTotal", amount);
                analyticsEvent.Clear();
                analyticsEvent["Amount"] = _group.count;
                UnityEngine.Analytics.Analytics.CustomEvent("LandTotal", analyticsEvent);
                analyticsEvent.Clear();
                // Uses the prestige value captured in Initialize, not the current component value.
                analyticsEvent["Prestige"] = contexts.gameMetaState.hasPrestige ? prestige : 0;
                Fabric.Answers.Answers.LogLevelEnd("TL_" + amount, null, null, analyticsEvent);
                // Added without clearing, so the TotalLand call receives both Prestige and Num.
                analyticsEvent["Num"] = _group.count;
                Fabric.Answers.Answers.LogLevelEnd("TotalLand", _group.count, null, analyticsEvent);
            };
            // Reports each new MaxLand value as a property, a Fabric event and a GA event, plus a
            // timing hit for how long it took to reach it.
            contexts.gameMetaState.GetGroup(GameMetaStateMatcher.MaxLand).OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                int maxLand = _entity.maxLand.Value;
                Firebase.Analytics.FirebaseAnalytics.SetUserProperty("MaxLand", maxLand.ToString());
                analyticsEvent.Clear();
                analyticsEvent["Num"] = maxLand;
                Fabric.Answers.Answers.LogCustom("MaxLand", analyticsEvent);

                GoogleAnalyticsV4.instance.LogEvent("Progress", "Land", "Max", maxLand);
                GoogleAnalyticsV4.instance.LogTiming("Progress", MsecTimeSinceFirstStart(), "MaxLand", maxLand.ToString());
            };

            contexts.gameEvents.GetGroup(GameEventsMatcher.ResumeFromLocalNotificationEvent).OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                // Resumes from a local notification are tagged with the notification's name, and
                // the GA event value is 0.
                GoogleAnalyticsV4.instance.LogEvent("Retention", "ResumeLocalNotification", _entity.resumeFromLocalNotificationEvent.NotificationName, 0);
                Firebase.Analytics.FirebaseAnalytics.LogEvent("ResumeFromLocalNotification", "Id", _entity.resumeFromLocalNotificationEvent.NotificationName);
            };

            // Sets up the FPS counter to skip the first 10 intervals for min/max, to track min/max
            // in milliseconds, and to reset its averages, so reporting measures only from this
            // point on.
            CodeStage.AdvancedFPSCounter.AFPSCounter.Instance.fpsCounter.minMaxIntervalsToSkip = 10;
            CodeStage.AdvancedFPSCounter.AFPSCounter.Instance.fpsCounter.MinMaxMilliseconds = true;
            CodeStage.AdvancedFPSCounter.AFPSCounter.Instance.fpsCounter.ResetAverage();
            CodeStage.AdvancedFPSCounter.AFPSCounter.Instance.fpsCounter.ResetMinMax(false);
        }


        /// <summary>
        /// Any added TickEvent triggers ReportFps; Filter accepts every entity, and Execute ignores
        /// how many ticks were collected.
        /// </summary>
        protected override Collector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> context)
        {
            return context.CreateCollector(GameEventsMatcher.TickEvent, GroupEvent.Added);
        }

        protected override bool Filter(GameEventsEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEventsEntity> entities)
        {
            ReportFps(false);
        }

        /// <summary>
        /// Sends the FPS statistics when forced or when more than 120 seconds have passed since the
        /// last report. While LastMaximumValue is not positive, nothing is sent and the timer is
        /// not moved, so the next tick tries again.
        /// </summary>
        private void ReportFps(bool force)
        {
            if (CodeStage.AdvancedFPSCounter.AFPSCounter.Instance == null)
            {
                return;
            }
            CodeStage.AdvancedFPSCounter.CountersData.FPSCounterData data = CodeStage.AdvancedFPSCounter.AFPSCounter.Instance.fpsCounter;
            if (force || UnityEngine.Time.realtimeSinceStartup - lastFpsSubmit > 2 * 60)
            {
                if (data.LastMaximumValue > 0)
                {
                    lastFpsSubmit = UnityEngine.Time.realtimeSinceStartup;
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("FPS", "WorstTime", data.LastMinMillisecondsValue);
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("FPS", "BestTime", data.LastMaxMillisecondsValue);
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("FPS", "AvgTime", data.LastAverageMillisecondsValue);
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("FPS", "MinFps", data.LastMinimumValue);
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("FPS", "MaxFps", data.LastMaximumValue);
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("FPS", "AvgFps", data.LastAverageValue);
                    // Unity Analytics failures are caught and ignored so that the counter reset
                    // below still runs.
                    try
                    {
                        analyticsEvent.Clear();
                        analyticsEvent["WorstTime"] = data.LastMinMillisecondsValue;
                        analyticsEvent["BestTime"] = data.LastMaxMillisecondsValue;
                        analyticsEvent["AvgTime"] = data.LastAverageMillisecondsValue;
                        analyticsEvent["MinFps"] = data.LastMinimumValue;
                        analyticsEvent["MaxFps"] = data.LastMaximumValue;
                        analyticsEvent["AvgFps"] = data.LastAverageValue;
                        UnityEngine.Analytics.Analytics.CustomEvent("FPS", analyticsEvent);
                    }
                    catch (Exception)
                    {
                    }
                    // Resetting after each report makes every report cover only the interval since
                    // the previous one.
                    CodeStage.AdvancedFPSCounter.AFPSCounter.Instance.fpsCounter.ResetAverage();
                    CodeStage.AdvancedFPSCounter.AFPSCounter.Instance.fpsCounter.ResetMinMax(false);
                }
            }
        }

        /// <summary>
        /// Forces a final FPS report regardless of the two-minute gap, then flushes queued Unity
        /// Analytics events.
        /// </summary>
        public void TearDown()
        {
            ReportFps(true);
            UnityEngine.Analytics.Analytics.FlushEvents();
        }
    }
}
