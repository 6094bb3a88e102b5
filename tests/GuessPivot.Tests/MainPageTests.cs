/*
 * Checks MainPage from a fresh start: its defaults, that the player name and difficulty survive a
 * new Phone on the same isolated store, the empty-name check on start, and how the saved score
 * list is shown, also when its file is broken.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using PhoneHost;
using Xunit;

namespace GuessPivot.Tests
{
    public class MainPageTests
    {
        /// <summary>
        /// Appended after a control's text so a Contains check fails if anything such as (checked)
        /// follows it.
        /// </summary>
        private static readonly string NewLine = Environment.NewLine;

        [Fact]
        public void StartShowsTheMainPageWithBasicChecked()
        {
            string screen = Player.StartFromEmptyStore().Screen();

            Assert.StartsWith("PhoneApplicationFrame" + NewLine + "  MainPage" + NewLine, screen);
            Assert.Contains("TextBox PlayerName: []", screen);
            Assert.Contains("RadioButton Basic: basic (checked)", screen);
            Assert.Contains("RadioButton Medium: medium" + NewLine, screen);
        }

        [Fact]
        public void PlayerNameIsBackAfterRestart()
        {
            Player.StartFromEmptyStore().Do("type PlayerName ann lee");

            // A new Phone over the store that was not emptied acts as a restart, so the typed name
            // must come back from storage.
            Assert.Contains("TextBox PlayerName: [ann lee]", new Phone(typeof(App)).Screen());
        }

        [Fact]
        public void DifficultyIsBackAfterRestart()
        {
            Player.StartFromEmptyStore().Do("tap super");

            string screen = new Phone(typeof(App)).Screen();
            Assert.Contains("RadioButton Basic: basic" + NewLine, screen);
            Assert.Contains("RadioButton Super: super (checked)", screen);
        }

        [Fact]
        public void StartAsksForANameThenOpensTheGame()
        {
            Phone phone = Player.StartFromEmptyStore();

            // With an empty name, start shows a message box and stays on MainPage instead of
            // opening the game.
            string screen = phone.Do("tap start");
            Assert.Contains("message box: Insert a valid name [OK]", screen);
            Assert.Contains("  MainPage", screen);

            phone.Do("type PlayerName ann");
            screen = phone.Do("tap start");
            Assert.Contains("TextBlock ApplicationTitle: Basic", screen);
            Assert.Contains("TextBlock Name: ann", screen);
            Assert.Contains("Between: 0 and 100" + NewLine, screen);
            Assert.Contains("Attempts: 0", screen);
            Assert.Contains("Hints: 0", screen);
        }

        [Fact]
        public void ScoreListShowsTheSavedScoreWhenTheMainPageLoads()
        {
            Phone phone = Player.StartBasicGame();
            Player.Win(phone);
            phone.Do("back");

            string screen = phone.Do("back");
            // Each list item is a StackPanel of name, score and date text blocks; the date is
            // today's in short date form.
            Assert.Contains("ListBox ScoreListBox" + NewLine + "          StackPanel" + NewLine + "            TextBlock: ann" + NewLine + "            TextBlock: 100" + NewLine, screen);
            Assert.Contains(string.Format("TextBlock: {0:d}", DateTime.Now), screen);
        }

        [Fact]
        public void BrokenScoreFileGivesAnEmptyScoreList()
        {
            Player.StartFromEmptyStore();
            // A cut-off JSON array in scorelist.dat must not stop the page from loading; the list
            // comes up with no items.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (StreamWriter writer = new StreamWriter(store.OpenFile("scorelist.dat", FileMode.Create)))
                writer.Write("{\"ScoreList\":[");

            Assert.EndsWith("ListBox ScoreListBox" + NewLine + "----" + NewLine, new Phone(typeof(App)).Screen());
        }
    }
}
