/*
 * Start page: it restores the player name and chosen level from IsolatedStorageSettings, saves
 * them again whenever they change, and sets the App limits before opening Guess.xaml. The level is
 * kept as three booleans under the keys BasicIsCheked, MediumIsCheked and SuperIsCheked, which are
 * spelled the same way in the readers and in the three Checked handlers. The score list box reads
 * the scores that Guess saved through SettingsContainer<ScoreContainer>.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using GuessPivot.Helpers;
using Lorvaria.Utilities;

namespace GuessPivot
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
            // Runs before DataContext is set; it only touches named controls and settings.
            InitializeScreen();
            // Set the data context of the listbox control to the sample data
            DataContext = App.ViewModel;
            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        private void InitializeScreen()
        { 
            GetName();
            GetCheckedRadioButton();
        }

        private void GetName()
        { 
           IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
           if (settings.Contains("Name"))
               PlayerName.Text = settings["Name"].ToString();
           else
           {
                // On first run an empty name is stored so later reads find the key; the text box
                // is left unchanged.
                settings["Name"] = string.Empty;
               settings.Save();
           }
        }

        private void GetCheckedRadioButton()
        {
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            // Absent keys are seeded with Basic selected and the others cleared, and the controls
            // are left as they are in that case.
            if (settings.Contains("BasicIsCheked"))
            {
                Basic.IsChecked = (bool)settings["BasicIsCheked"];
            }
            else
            {
                settings["BasicIsCheked"] = true;
                settings.Save();
            }

            if (settings.Contains("MediumIsCheked"))
            {
                Medium.IsChecked = (bool)settings["MediumIsCheked"];
            }
            else
            {
                settings["MediumIsCheked"] = false;
                settings.Save();
            }

            if (settings.Contains("SuperIsCheked"))
            {
                Super.IsChecked = (bool)settings["SuperIsCheked"];
            }
            else
            {
                settings["SuperIsCheked"] = false;
                settings.Save();
            }
        }

        // Load data for the ViewModel Items
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (!App.ViewModel.IsDataLoaded)
            {
                App.ViewModel.LoadData();
            }
        }

        private void PlayerName_TextChanged(object sender, TextChangedEventArgs e)
        {
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            // Runs on every keystroke, so after each Save the stored name matches the box,
            // including when it is empty.
            if (settings.Contains("Name"))
                settings["Name"] = PlayerName.Text;
            else
                settings.Add("Name", PlayerName.Text);
            settings.Save();
        }

        private void start_Click(object sender, RoutedEventArgs e)
        {
            // If more than one button were checked, the later block wins. Both limits are set
            // because Guess.NewGame resets highLimit from levelLimit.
            if (Basic.IsChecked == true)
            {
                App.highLimit = 100;
                App.levelLimit = 100;
            }
            if (Medium.IsChecked == true)
            {
                App.highLimit = 10000;
                App.levelLimit = 10000;
            }
            if (Super.IsChecked == true)
            {
                App.highLimit = 1000000;
                App.levelLimit = 1000000;
            }

            // Navigation needs a non-empty name, which Guess shows in its header and stores with
            // each score.
            if (PlayerName.Text != string.Empty)
               this.NavigationService.Navigate(new Uri("/Guess.xaml", UriKind.Relative));
            else
               MessageBox.Show("Insert a valid name");
        }

        /// <summary>
        /// Writes the current state of all three buttons, not just this one, so the unchecked
        /// siblings are saved too; Medium_Checked and Super_Checked do the same.
        /// </summary>
        private void Basic_Checked(object sender, RoutedEventArgs e)
        {
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            if (settings.Contains("BasicIsCheked"))
                settings["BasicIsCheked"] = Basic.IsChecked;
            else
                settings.Add("BasicIsCheked", Basic.IsChecked);

            if (settings.Contains("MediumIsCheked"))
                settings["MediumIsCheked"] = Medium.IsChecked;
            else
                settings.Add("MediumIsCheked", Medium.IsChecked);

            if (settings.Contains("SuperIsCheked"))
                settings["SuperIsCheked"] = Super.IsChecked;
            else
                settings.Add("SuperIsCheked", Super.IsChecked);
            settings.Save();
        }

        private void Medium_Checked(object sender, RoutedEventArgs e)
        {
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            if (settings.Contains("BasicIsCheked"))
                settings["BasicIsCheked"] = Basic.IsChecked;
            else
                settings.Add("BasicIsCheked", Basic.IsChecked);

            if (settings.Contains("MediumIsCheked"))
                settings["MediumIsCheked"] = Medium.IsChecked;
            else
                settings.Add("MediumIsCheked", Medium.IsChecked);

            if (settings.Contains("SuperIsCheked"))
                settings["SuperIsCheked"] = Super.IsChecked;
            else
                settings.Add("SuperIsCheked", Super.IsChecked);
            settings.Save();
        }

        private void Super_Checked(object sender, RoutedEventArgs e)
        {
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            if (settings.Contains("BasicIsCheked"))
                settings["BasicIsCheked"] = Basic.IsChecked;
            else
                settings.Add("BasicIsCheked", Basic.IsChecked);

            if (settings.Contains("MediumIsCheked"))
                settings["MediumIsCheked"] = Medium.IsChecked;
            else
                settings.Add("MediumIsCheked", Medium.IsChecked);

            if (settings.Contains("SuperIsCheked"))
                settings["SuperIsCheked"] = Super.IsChecked;
            else
                settings.Add("SuperIsCheked", Super.IsChecked);
            settings.Save();
        }

        private void ScoreListBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Reads scorelist.dat; a missing or unreadable file yields the empty list of a new
            // ScoreContainer.
            var container = new SettingsContainer<ScoreContainer>();
            var containerValue = container.Load();
            ScoreContainer value = (containerValue == null)
                ? new ScoreContainer()
                : containerValue;
            // Binds the loaded list itself, and it is reloaded each time the list box raises
            // Loaded.
            ScoreListBox.ItemsSource = value.ScoreList;
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
