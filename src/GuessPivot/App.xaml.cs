using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace GuessPivot
{
    public partial class App : Application
    {
        /// <summary>
        /// Upper bound of the shown range. Guess.NewGame resets it to levelLimit, and each guess
        /// above the number lowers it.
        /// </summary>
        private static int highLimitApp;
        public static int highLimit
        {
            get { return highLimitApp; }
            set { highLimitApp = value; }
        }
        /// <summary>
        /// Maximum for the chosen difficulty, set by MainPage.start_Click to 100, 10000 or 1000000.
        /// It is also the numerator of the score, and Guess.GetLevel maps only those exact values
        /// to a title.
        /// </summary>
        private static int levelLimitApp;
        public static int levelLimit
        {
            get { return levelLimitApp; }
            set { levelLimitApp = value; }
        }

        /// <summary>
        /// Set by the Guess constructor so QuitPopUp can reach the page's QuitOpen popup.
        /// </summary>
        private static Guess guessPage;
        public static Guess MyGuessPage
        {
            get { return guessPage; }
            set { guessPage = value; }
        }

        /// <summary>
        /// Kept as text because the popups only display it.
        /// </summary>
        private static string numberToguessApp;
        public static string NumberToGuess
        {
            get { return numberToguessApp; }
            set { numberToguessApp = value; }
        } 

        /// <summary>
        /// Score text of the last correct guess. It is set before the Guessed popup opens, because
        /// that popup reads it in its Loaded handler.
        /// </summary>
        private static string scorePointsApp;
        public static string Points
        {
            get { return scorePointsApp; }
            set { scorePointsApp = value; }
        } 

        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions. 
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Prevent the screen from turning off while under the debugger by disabling
                // the application's idle detection.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Ensure that required application state is restored here.
            if (!App.ViewModel.IsDataLoaded)
            {
                // On reactivation the view model may not be loaded yet, so it is loaded here as
                // well as in MainPage_Loaded.
                App.ViewModel.LoadData();
            }

        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization


        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;
        
        // the ViewModel for the initial page.
        private static MainViewModel viewModel = null;

        /// <summary>
        /// A static ViewModel used by the views to bind against.
        /// </summary>
        /// <returns>The MainViewModel object.</returns>
        public static MainViewModel ViewModel
        {
            // The view model is created on first access, so either the pages or activation may
            // create it, whichever comes first.
            get
            {
                // Delay creation of the view model until necessary.
                if (viewModel == null)
                    viewModel = new MainViewModel();

                return viewModel;
            }
        }

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // The constructor is the only caller, but the flag keeps a second call from creating
            // another frame.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is set only after the first navigation completes, which keeps the splash
            // screen up until then.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
