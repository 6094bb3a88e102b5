/*
 * Runs one guessing match on a number drawn below App.levelLimit. It narrows the shown range after
 * each wrong guess and saves a score on a hit. NewGame draws the number and resets the range.
 * Try_Click parses the input, counts the attempt, and either records the win or moves lowLimit or
 * App.highLimit toward the guess. Hint_Click proposes the midpoint of that range. The range is
 * shared state: lowLimit is static here and the upper bound lives in App.highLimit. The page
 * registers itself as App.MyGuessPage so the Guessed and QuitPopUp controls can close their popups
 * and restart the match through InitializeMatch.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Shell;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using GuessPivot.Helpers;
using Lorvaria.Utilities;

namespace GuessPivot
{
    public partial class Guess : PhoneApplicationPage
    {
        /// <summary>
        /// Lower bound of the range still open for guessing; it is static, so it is shared by every
        /// Guess instance and reset only by NewGame.
        /// </summary>
        private static int lowLimit;
        /// <summary>
        /// The secret value drawn by NewGame and compared against each parsed guess.
        /// </summary>
        private int number;
        private int attempts;
        private int hints;
        /// <summary>
        /// Read and cleared by Guessed and by the back-key handler; PopupOpen holds the win popup
        /// they close.
        /// </summary>
        public bool PopupIsOpen = false;
        public bool QuitPopupIsOpen = false;
        public Popup PopupOpen;
        public Popup QuitOpen;

        public Guess()
        {
            InitializeComponent();
            InitializeScreen();
            // Publishes this page so the popup controls, which hold no reference to it, can reach
            // PopupOpen, QuitOpen and InitializeMatch.
            App.MyGuessPage = this;
        }

        private void InitializeScreen()
        {
            Name.Text = GetName();
            ApplicationTitle.Text = GetLevel();
            Attempts.Text = string.Format("Attempts: {0}",attempts);
            Hints.Text = string.Format("Hints: {0}",hints);
            // Draws a new number, so every call to InitializeScreen starts a fresh range; the
            // counters shown above are displayed as they are, not reset here.
            NewGame();
            RefreshState();
        }

        public void InitializeMatch()
        { 
            NewGame(); 
            // Counters are zeroed before InitializeScreen displays them; the number drawn by
            // NewGame above is replaced by the NewGame call inside InitializeScreen.
            attempts = 0;
            hints = 0;
            InitializeScreenForNewMatch();
        }

        private void InitializeScreenForNewMatch()
        { 
            Try.IsEnabled = true;
            NumberTxt.IsEnabled = true;
            InitializeScreen();
        }

        private string GetLevel()
        {
            // Maps the limits set by MainPage.start_Click to a title (100, 10000 and 1000000); any
            // other value gives an empty title.
            if (App.levelLimit == 100)
            {
                return "Basic";
            }
            else if (App.levelLimit == 10000)
            {
                return "Medium";
            }
            else if (App.levelLimit == 1000000)
            {
                return "Super";
            }
            else
            { 
                return string.Empty;
            }
        }

        private string GetName()
        {
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            if (settings.Contains("Name"))
                return settings["Name"].ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds a popup hosting the Guessed control on a transparent canvas but does not open it;
        /// the caller sets IsOpen.
        /// </summary>
        public Popup GuessedPopup()
        {
            Popup popup = new Popup();
            Canvas popForm = new Canvas() { Background = new SolidColorBrush(Colors.Transparent) };
            Guessed _popupUserControl = new Guessed();
            popForm.Children.Add(_popupUserControl);
            popup.Child = popForm;
            return popup;
        }

        public Popup QuitPopup()
        {
            Popup popup = new Popup();
            Canvas popForm = new Canvas() { Background = new SolidColorBrush(Colors.Transparent) };
            QuitPopUp _popupUserControl = new QuitPopUp();
            popForm.Children.Add(_popupUserControl);
            popup.Child = popForm;
            return popup;
        }
        
        private void Try_Click(object sender, RoutedEventArgs e)
        {
            NumberTxt.Focus();
            string Intext = NumberTxt.Text;
            int intNumber;
            // Non-numeric or out-of-range input only shows a message and is not counted as an
            // attempt.
            bool isInt = Int32.TryParse(Intext, out intNumber);
            if (!isInt)
            {
                MessageBox.Show("Insert a valid number", "Guess", MessageBoxButton.OK);
            }
            else
            {
                attempts++;
                Attempts.Text = string.Format("Attempts: {0}",attempts);
                if (intNumber == number)
                {
                    MatchState.Text = string.Format("{0} you guessed the number", GetName());
                    Try.IsEnabled = false;
                    NumberTxt.IsEnabled = false;
                    NumberTxt.Text = string.Empty;
                    
                    var container = new SettingsContainer<ScoreContainer>();
                    var containerValue = container.Load();
                    // Load returns the container's own Data object, so the entry added below lands
                    // in the same object that Save writes back.
                    ScoreContainer value = (containerValue == null)
                       ? new ScoreContainer()
                       : containerValue;

                    // Integer division of the level limit by all attempts and hints; attempts is
                    // at least 1 here, so the divisor is never zero. Example: limit 100 with 4
                    // attempts and 1 hint gives 100 / 5 = 20.
                    string score = (App.levelLimit / (hints + attempts)).ToString();
                    // Stored in App so the Guessed popup can show it when it loads.
                    App.Points = score;

                    value.ScoreList.Add(new ScoreElement 
                    { 
                      PlayerName = GetName(),
                      Score = score,
                      Date = DateTime.Now.ToString()
                    });

                    container.Save();
                    container.Load();

                    // The flag lets the back key close this popup instead of leaving the page.
                    PopupIsOpen = true;
                    PopupOpen = GuessedPopup();
                    PopupOpen.IsOpen = true;
                    
                }

                if (intNumber < number)
                {
                    // A low guess raises the lower bound, and Math.Max keeps it from dropping
                    // below an earlier, higher low guess. Example: with range 0 to 100 and secret
                    // 70, a guess of 40 gives range 40 to 100.
                    lowLimit = Math.Max(intNumber, lowLimit);
                    RefreshState();
                    NumberTxt.Text = string.Empty;
                }

                if (intNumber > number)
                {
                    // A high guess lowers the shared upper bound the same way, with Math.Min
                    // keeping the tightest one.
                    App.highLimit = Math.Min(intNumber, App.highLimit);
                    RefreshState();
                    NumberTxt.Text = string.Empty;
                }
            }
        }

        private void NewGame()
        {
            // Restores the upper bound narrowed during the previous match.
            App.highLimit = App.levelLimit;
            Random r = new Random();
            // Random.Next excludes its upper bound, so the number lies from 0 to levelLimit - 1,
            // for example 0 to 99 on Basic.
            number = r.Next(0, App.highLimit);
            App.NumberToGuess = number.ToString();
            lowLimit = 0;            
        }

        private void RefreshState()
        {
            MatchState.Text = string.Format("Between: {0} and {1}",lowLimit, App.highLimit);
        }

        private void Hint_Click(object sender, EventArgs e)
        {
            hints++;
            Hints.Text =string.Format("Hints: {0}",hints);
            NumberTxt.Text = GetInt();
        }

        private string GetInt()
        {
            // Midpoint of the open range, rounded down by integer division. Example: lowLimit 40
            // and highLimit 100 give 60 / 2 + 40 = 70. The value is only written into the text
            // box; Try still has to be pressed.
            return (((App.highLimit - lowLimit) / 2) + lowLimit).ToString();
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            // Only the win popup is handled here: the back key closes it, and the cancel keeps the
            // user on this page.
            if (PopupIsOpen)
            {
            PopupOpen.IsOpen = false;
            PopupIsOpen = false;
            e.Cancel = true;
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            NumberTxt.Focus();
        }

        /// <summary>
        /// Opens the quit popup; QuitPopUp's OK button closes it through App.MyGuessPage.QuitOpen.
        /// </summary>
        private void QuitMatch()
        {
            QuitPopupIsOpen = true;
            QuitOpen = QuitPopup();
            QuitOpen.IsOpen = true;
        }

        private void Quit_Click(object sender, EventArgs e)
        {
            QuitMatch();
            InitializeMatch();
        }
    }
}
