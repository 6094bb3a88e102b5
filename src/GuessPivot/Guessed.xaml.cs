/*
 * Content of the win popup: it shows the score and secret number published in App, and either
 * starts a new match or closes the popup and goes back to the previous page.
 */
using System.Windows;
using System.Windows.Controls;

namespace GuessPivot
{
    public partial class Guessed : UserControl
    {
        public Guessed()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Points.Text = string.Format("{0} pts",App.Points);
            NumberToGuess.Text = App.NumberToGuess;
        }

        private void Again_Click(object sender, RoutedEventArgs e)
        {
            // Clears the page's flag as well, so the back-key handler does not try to close a
            // popup that is already closed.
            App.MyGuessPage.PopupOpen.IsOpen = false;
            App.MyGuessPage.PopupIsOpen = false;
            App.MyGuessPage.InitializeMatch();
        }

        private void Scores_Click(object sender, RoutedEventArgs e)
        {
            App.MyGuessPage.PopupOpen.IsOpen = false;
            App.MyGuessPage.PopupIsOpen = false;
            App.MyGuessPage.NavigationService.GoBack();
        }
    }
}
