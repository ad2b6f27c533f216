/*
 * Schedules Android local notifications while the app is suspended and cancels them when it
 * resumes. The app-state group's suspend add and remove events drive the work, and teardown
 * schedules a final time. Scheduling always cancels everything pending first, so notifications
 * never pile up. Each notification id maps to a name. When an id arrives through
 * OnNotificationIdLoaded, its name becomes a ResumeFromLocalNotificationEvent. A saved PlayerPrefs
 * flag turns off the short-delay notifications for good once one of them is found already fired.
 */
using System;
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;

namespace Code.Features
{
    public class LocalNotificationsSystem : Entitas.IInitializeSystem, Entitas.ITearDownSystem
    {
        private readonly Contexts contexts;

        /// <summary>
        /// Ids shared by scheduling and by the switch in OnNotificationIdLoaded. Changing one
        /// breaks recognition of notifications scheduled earlier.
        /// </summary>
        private const int DAY0_CLAIM_ID = 99;
        private const int DAY0_BUILD_FOODSTORE_ID = 91;
        private const int DAY1_INVEST_ID = 103;
        private const int DAY1_CLAIMLAND_ID = 109;
        private const int DAY7_COMEBACK_ID = 115;

        public LocalNotificationsSystem(Contexts _contexts)
        {
            this.contexts = _contexts;
        }

        public void Initialize()
        {
            // The suspend entity being added means the app went to the background.
            contexts.appState.GetGroup(AppStateMatcher.AppSuspended).OnEntityAdded +=
                (_group, _entity, _index, _component) => {
                    Debug.Log("Suspend");
                    ScheduleNotifications();
                };

            // On resume, pending notifications are logged and the launch notification id is
            // requested before everything is cancelled.
            contexts.appState.GetGroup(AppStateMatcher.AppSuspended).OnEntityRemoved +=
                (_group, _entity, _index, _component) => {
                    Debug.Log("Resume");
                    LogNotify();

                    var m = AndroidNotificationManager.Instance;
                    m.LocadAppLaunchNotificationId();
                    ClearNotifications();
                };
            // Clears anything left over from a previous session at startup, which also runs the
            // fired-notification check.
            ClearNotifications();
            // Unsubscribed in TearDown. This subscription stays active for the lifetime of the
            // system.
            AndroidNotificationManager.Instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
        }

        public void TearDown()
        {
            // The singleton may already be destroyed during shutdown, so unsubscribing and
            // scheduling are skipped in that case.
            if (SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance != null) {
                SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.OnNotificationIdLoaded -= OnNotificationIdLoaded;
                ScheduleNotifications();
            }
        }

        private void OnNotificationIdLoaded(int _i)
        {
            // -1 is returned when no notification launched the app.
            if (_i == -1) {
                return;
            }

            // "TEST" is a sentinel. An id not listed in the switch keeps it, so no event is
            // raised.
            var name = "TEST";
            switch (_i) {
                case DAY0_CLAIM_ID:
                    name = "DAY0_CLAIM_LAND";
                    break;
                case DAY0_BUILD_FOODSTORE_ID:
                    name = "DAY0_BUILD_FOODSTORE";
                    break;
                case DAY1_CLAIMLAND_ID:
                    name = "DAY1_CLAIM_LAND";
                    break;
                case DAY1_INVEST_ID:
                    name = "DAY1_INVEST_HINT";
                    break;
                case DAY7_COMEBACK_ID:
                    name = "DAY7_COMEBACK";
                    break;
            }

            Debug.Log("Resumed from notification: " + name);

            if (name != "TEST") {
                contexts.gameEvents.CreateEntity().AddResumeFromLocalNotificationEvent(name);
            }
        }

        private void ScheduleNotifications()
        {
            // Cancels before scheduling, so repeated suspends leave one set of notifications.
            ClearNotifications();

            AndroidNotificationBuilder an;
            DateTime t, p;
            double st;

            // The short-delay notifications are skipped once ClearNotifications has set the flag.
            if (PlayerPrefs.GetInt("MeltariaNotifyDisabled", 0) == 0) {
                var eta = 0.0;
                // Eta stays 0 when no cost component exists yet.
                if (contexts.viewModel.hasNextSettlementCost) {
                    eta = contexts.viewModel.nextSettlementCost.Eta;
                }
                // NaN fails this comparison and falls through to the foodstore branch. The -1
                // estimate passes and is raised to 300. For example, eta 0 or -1 fires after 310
                // s, and eta 7200 fires after 7210 s. An eta of 24 h or more schedules nothing.
                if (eta < 24 * 3600) {
                    eta = Math.Max(300, eta);
                    an = new AndroidNotificationBuilder(
                        DAY0_CLAIM_ID,
                        "Your Majesty",
                        "You can claim more land!",
                        (int)eta + 10);
                    an.SetSilentNotification();
                    SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(an);
                }
                else if (double.IsNaN(eta)) {
                    an = new AndroidNotificationBuilder(
                        DAY0_BUILD_FOODSTORE_ID,
                        "Your Majesty",
                        "Build a foodstore to enable idle food production!",
                        300);
                    an.SetSilentNotification();
                    SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(an);
                }
            }
            else {
                Debug.Log("Skipping instant notification");
            }

            t = DateTime.Now;
            // Targets 18:00 on the next calendar day. At 14:00 now, st is 28 h, or 100800 s.
            p = t.Date + TimeSpan.FromDays(1) + TimeSpan.FromHours(18);
            st = (p - t).TotalSeconds;
            an = new AndroidNotificationBuilder(
                DAY1_INVEST_ID,
                "Your Majesty",
                "Invest in food production and transport to claim land faster!",
                (int)st);
            an.SetSilentNotification();
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(an);

            t = DateTime.Now;
            // Targets 18:00 seven days ahead. At 14:00 now, st is 172 h, or 619200 s.
            p = t.Date + TimeSpan.FromDays(7) + TimeSpan.FromHours(18);
            st = (p - t).TotalSeconds;
            an = new AndroidNotificationBuilder(
                DAY7_COMEBACK_ID,
                "Your Majesty",
                "Spend your resources and increase production!",
                (int)st);
            an.SetSilentNotification();
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(an);

            LogNotify();
        }

        private static void LogNotify()
        {
            var pending = SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.LoadPendingNotifications(true);
            // With no pending notifications the list part of the log line is empty.
            Debug.Log("Pending Notify: " + string.Join(",", pending.Select(a => a.fireDate + a.message).ToArray()));
        }

        private void ClearNotifications()
        {
            var pending = SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.LoadPendingNotifications(true);
            // A DAY0 notification that is still listed and already fired means the player did not
            // come back when it fired. This is recorded once and persists across sessions.
            var lateResume = pending.FirstOrDefault(a => (a.id == DAY0_CLAIM_ID || a.id == DAY0_BUILD_FOODSTORE_ID) && a.IsFired);
            if (lateResume != null) {
                PlayerPrefs.SetInt("MeltariaNotifyDisabled", 1);
                PlayerPrefs.Save();
                Debug.Log("Disabling instant notification");
            }

            // Cancels every local notification, including ones not scheduled by this class.
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
        }
    }
}
