/*
 * Checks the two buttons of the result popup after a win: again closes it and starts a new match
 * in place, and scores closes it and returns to MainPage with the new score listed.
 */
using PhoneHost;
using Xunit;

namespace GuessPivot.Tests
{
    public class GuessedTests
    {
        [Fact]
        public void AgainClosesTheResultAndStartsANewMatch()
        {
            Phone phone = Player.StartBasicGame();
            Player.Win(phone);

            string screen = phone.Do("tap again");
            Assert.DoesNotContain("popup", screen);
            Assert.Contains("Attempts: 0", screen);
            // Ending right after try shows the button is enabled again.
            Assert.Contains("Button Try: try" + System.Environment.NewLine, screen);
            Assert.Contains("TextBlock Points: 100 pts", Player.Win(phone));
        }

        [Fact]
        public void ScoresClosesTheResultAndShowsTheNewScore()
        {
            Phone phone = Player.StartBasicGame();
            Player.Win(phone);

            string screen = phone.Do("tap scores");
            Assert.DoesNotContain("popup", screen);
            Assert.Contains("  MainPage", screen);
            Assert.Contains("TextBlock: ann", screen);
        }
    }
}
