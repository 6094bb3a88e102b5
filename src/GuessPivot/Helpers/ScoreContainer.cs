/*
 * Score list that SettingsContainer serializes to JSON; each ScoreElement holds the player name,
 * score and date as strings written by Guess.Try_Click.
 */
namespace GuessPivot.Helpers
{
    using System.Collections.Generic;

    public class ScoreContainer
    {
        public ScoreContainer()
        {
            // Goes through the setter, so a newly constructed container holds an empty list.
            ScoreList = new List<ScoreElement>();
        }

        private IList<ScoreElement> scorelistApp;
     
        public IList<ScoreElement> ScoreList
        {
            get { return scorelistApp; }
            // The serializer reads the list back as a fixed-size array, and a later win adds to it.
            set { scorelistApp = new List<ScoreElement>(value); }
        }
    }

    public class ScoreElement
    {
        private string playerNameApp;

        public string PlayerName
        {
            get { return playerNameApp; }
            set { playerNameApp = value; }
        }


        private string dateApp;

        public string Date
        {
            get { return dateApp; }
            set { dateApp = value; }
        }


        private string scoreApp;

        public string Score
        {
            get { return scoreApp; }
            set { scoreApp = value; }
        }
    }
}
