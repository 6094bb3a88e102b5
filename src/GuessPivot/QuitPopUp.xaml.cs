/*
 * Content of the quit popup: it shows App.NumberToGuess when it loads, and OK closes the page's
 * QuitOpen popup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace GuessPivot
{
    public partial class QuitPopUp : UserControl
    {
        public QuitPopUp()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
           App.MyGuessPage.QuitOpen.IsOpen = false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Reads the value when the control loads, not when the popup is built.
            NumberToGuess.Text = string.Format("The number was: {0}",App.NumberToGuess);
        }
    }
}
