/*
 * Plays whole matches through the Player helpers and checks the screen text and the saved score
 * list after each step. Every test begins from an emptied isolated store, so the score list holds
 * only what that test wins. App.NumberToGuess is read once the game has started, so each test
 * knows the answer.
 */
using System;
using GuessPivot.Helpers;
using Lorvaria.Utilities;
using PhoneHost;
using Xunit;

namespace GuessPivot.Tests
{
    public class GuessTests
    {
        [Fact]
        public void GuessRejectsTextAndNarrowsTheRange()
        {
            Phone phone = Player.StartBasicGame();
            // Parsed so the test can guess the numbers next to the answer; with an answer of 37,
            // guesses of 36 and 38 narrow the range to 36 and 38.
            int number = int.Parse(App.NumberToGuess);

            string screen = Player.Guess(phone, "abc");
            Assert.Contains("message box: Guess: Insert a valid number [OK]", screen);
            Assert.Contains("Attempts: 0", screen);

            screen = Player.Guess(phone, number - 1);
            // Math.Max keeps the expected lower bound at 0 when the answer is 0 and the low guess
            // is -1.
            Assert.Contains(string.Format("Between: {0} and 100", Math.Max(number - 1, 0)), screen);
            screen = Player.Guess(phone, number + 1);
            Assert.Contains(string.Format("Between: {0} and {1}", Math.Max(number - 1, 0), number + 1), screen);
            Assert.Contains("Attempts: 2", screen);
        }

        [Fact]
        public void WinShowsTheScoreAndSavesIt()
        {
            Phone phone = Player.StartBasicGame();
            string number = App.NumberToGuess;

            string screen = Player.Win(phone);
            Assert.Contains("TextBlock MatchState: ann you guessed the number", screen);
            Assert.Contains("TextBox NumberTxt: [] (disabled)", screen);
            Assert.Contains("Button Try: try (disabled)", screen);
            Assert.Contains("TextBlock Points: 100 pts", screen);
            Assert.Contains(string.Format("TextBlock NumberToGuess: {0}", number), screen);
            // Assert.Single holds because the store was emptied at the start, so this win is the
            // only saved entry; Score is stored as text.
            ScoreElement score = Assert.Single(new SettingsContainer<ScoreContainer>().Load().ScoreList);
            Assert.Equal("ann", score.PlayerName);
            Assert.Equal("100", score.Score);
        }

        [Fact]
        public void SecondWinAddsItsScore()
        {
            Phone phone = Player.StartBasicGame();
            Player.Win(phone);
            // The first back closes the result popup and the second returns to MainPage, where
            // start opens a fresh match.
            phone.Do("back");
            phone.Do("back");
            phone.Do("tap start");

            Player.Win(phone);
            Assert.Equal(2, new SettingsContainer<ScoreContainer>().Load().ScoreList.Count);
        }

        [Fact]
        public void HintShowsTheMidpointAndCountsInTheScore()
        {
            Phone phone = Player.StartBasicGame();

            // From the opening range of 0 to 100 the hint fills in 50, and one hint halves the
            // win's points from 100 to 50.
            string screen = phone.Do("tap hint");
            Assert.Contains("Hints: 1", screen);
            Assert.Contains("TextBox NumberTxt: [50]", screen);
            Assert.Contains("TextBlock Points: 50 pts", Player.Win(phone));
        }

        [Fact]
        public void QuitShowsTheNumberAndOkClosesIt()
        {
            Phone phone = Player.StartBasicGame();
            string number = App.NumberToGuess;

            string screen = phone.Do("tap quit");
            Assert.Contains("popup" + Environment.NewLine + "  Canvas", screen);
            Assert.Contains(string.Format("TextBlock NumberToGuess: The number was: {0}" + Environment.NewLine, number), screen);
            Assert.DoesNotContain("popup", phone.Do("tap ok"));
        }

        [Fact]
        public void NewMatchStartsFromNoAttemptsAndNoHints()
        {
            Phone phone = Player.StartBasicGame();
            Player.Guess(phone, int.Parse(App.NumberToGuess) + 1);
            phone.Do("tap hint");
            phone.Do("tap quit");

            // Ok on the quit popup starts a new match, so the earlier wrong guess and hint must
            // not carry into its counters or its score.
            string screen = phone.Do("tap ok");
            Assert.Contains("Attempts: 0", screen);
            Assert.Contains("Hints: 0", screen);
            Assert.Contains("TextBlock Points: 100 pts", Player.Win(phone));
        }

        [Fact]
        public void NextGameShowsTheWholeRange()
        {
            Phone phone = Player.StartFromEmptyStore();
            phone.Do("type PlayerName ann");
            phone.Do("tap super");
            phone.Do("tap start");
            Player.Guess(phone, int.Parse(App.NumberToGuess) - 1);
            phone.Do("back");

            // A guess has narrowed the super range, yet a new game must show 0 to 1000000 again;
            // the trailing NewLine stops a longer upper bound from matching.
            Assert.Contains("Between: 0 and 1000000" + Environment.NewLine, phone.Do("tap start"));
        }

        [Fact]
        public void BackKeyClosesTheResultThenLeavesThePageThenTheApp()
        {
            Phone phone = Player.StartBasicGame();
            Player.Win(phone);

            // The back key unwinds one layer at a time: the result popup, then the Guess page,
            // then the app itself.
            string screen = phone.Do("back");
            Assert.DoesNotContain("popup", screen);
            Assert.Contains("  Guess", screen);
            Assert.Contains("  MainPage", phone.Do("back"));
            phone.Do("back");
            Assert.True(phone.Closed);
        }
    }
}
