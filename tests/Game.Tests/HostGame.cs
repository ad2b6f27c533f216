using System.IO;
using System.Linq;
using Code.Features;
using Code.Tools;
using Gamelogic.Grids2;

namespace Game.Tests
{
    /// <summary>
    /// Drives the game as host/ joins it: scene 1 built, the controller running the systems, and
    /// the host's typed commands for input.
    /// </summary>
    public static class HostGame
    {
        /// <summary>
        /// Starts the game at scene 0; a fresh start has no save. Returns what the boot printed.
        /// </summary>
        public static string Start(bool _fresh = true)
        {
            if (_fresh && File.Exists("PlayerPrefs.json"))
            {
                File.Delete("PlayerPrefs.json");
            }
            if (_fresh)
            {
                // the prefs of an earlier start in this process are still in memory
                UnityEngine.PlayerPrefs.DeleteAll();
            }

            return Host.Program.Boot();
        }

        /// <summary>
        /// Runs the commands in order and returns what they printed.
        /// </summary>
        public static string Run(params string[] _commands)
        {
            return string.Concat(_commands.Select(Host.Program.Run));
        }

        /// <summary>
        /// The tutorial's first steps: the welcome message, then claiming the first tile (-1,0).
        /// </summary>
        public static string ClaimFirstTile()
        {
            return Run("wait 3", "press BTN_TUTORIALMESSAGE_OK", "wait 1", "tap -1 0", "wait 1", "press BTN_CLAIMLAND",
                "wait 3");
        }

        /// <summary>
        /// A fresh game as a save past the tutorial loads it: the tutorial counts as done and the
        /// quests are built anew without it.
        /// </summary>
        public static void StartPastTheTutorial()
        {
            Start();
            Run("wait 3");
            Contexts contexts = Contexts.sharedInstance;
            contexts.gameMetaState.questCompletedState.MarkQuestComplete("BUILD_FOODSTORE");
            contexts.appState.isGameIsSettingUp = true;
            contexts.appState.isGameIsSettingUp = false;
        }

        /// <summary>
        /// Adds food to the Village, the storage the game starts with.
        /// </summary>
        public static void Give(double _food)
        {
            GameEntity village = Contexts.sharedInstance.game.GetGridEntity(GridPoint2.Zero);
            var table = village.resourceTable.Amount;
            table[(int)ResourceType.Food] += _food;
            village.ReplaceResourceTable(table);
        }

        public static double Food()
        {
            return Contexts.sharedInstance.game.GetGridEntity(GridPoint2.Zero).resourceTable.Amount[(int)ResourceType.Food];
        }
    }
}
