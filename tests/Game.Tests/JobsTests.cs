using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One test a job, through the program as host/ joins it.
    /// </summary>
    public class JobsTests
    {
        [Fact]
        public void TheLoadingScreenShowsOnTheGameScenesFirstFrameAndGoesOnceTheGameIsSetUp()
        {
            string boot = HostGame.Start();

            // frame 2 loads the game scene, frame 3 starts it and sets the game up
            Assert.EndsWith("frame 3: loading screen shown\n", boot);
            Assert.Contains("tiles:", HostGame.Run("show"));
        }

        [Fact]
        public void LoadingShowsTheWelcomeAndTheTutorialLeadsToTheFirstClaim()
        {
            HostGame.Start();
            Assert.Contains("Welcome, Your Majesty", HostGame.Run("wait 3", "show"));

            var claimed = HostGame.ClaimFirstTile() + HostGame.Run("show");

            Assert.Contains("(-1, 0) Grassland L1 owned", claimed);
            Assert.Contains("Gather some food", claimed);
        }
    }
}
