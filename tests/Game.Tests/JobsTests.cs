using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One test a job, through the program as host/ joins it.
    /// </summary>
    public class JobsTests
    {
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
