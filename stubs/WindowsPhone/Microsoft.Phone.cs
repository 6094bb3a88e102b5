// Stand-in for the Windows Phone runtime (Microsoft.Phone and page navigation): only what GuessPivot uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<PhoneApplicationPage> pages = new Stack<PhoneApplicationPage>();

        public PhoneApplicationFrame()
        {
            Application.Current.Frame = this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        internal bool CanGoBack
        {
            get { return pages.Count > 1; }
        }

        /// <summary>
        /// Creates the page of the view at the uri (its x:Class), shows it, then raises Navigated
        /// and Loaded through the page.
        /// </summary>
        public bool Navigate(Uri source)
        {
            System.Reflection.Assembly app = Application.Current.GetType().Assembly;
            XElement view = Xaml.Read(app, source);
            if (view == null)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs());
                return false;
            }
            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType((string)view.Attribute(Xaml.X + "Class")));
            page.NavigationService = new NavigationService(this);
            pages.Push(page);
            Content = page;
            // Here the navigation finishes before Navigate returns. On the phone, navigation is
            // asynchronous, so Navigated and the page's Loaded come later.
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs());
            page.RaiseLoaded();
            return true;
        }

        public void GoBack()
        {
            // No Navigated is raised here when going back. The phone's frame raises it for
            // backward navigation too.
            pages.Pop();
            Content = pages.Peek();
            pages.Peek().RaiseLoaded();
        }
    }

    public class PhoneApplicationPage : UserControl
    {
        public event EventHandler<CancelEventArgs> BackKeyPress;

        public NavigationService NavigationService { get; internal set; }

        public ApplicationBar ApplicationBar { get; set; }

        internal void OnBackKeyPress(CancelEventArgs e)
        {
            if (BackKeyPress != null)
                BackKeyPress(this, e);
        }
    }

    public class Pivot : ItemsControl
    {
        public object Title { get; set; }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public void GoBack()
        {
            frame.GoBack();
        }
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        /// <summary>
        /// Nothing here raises Activated or Deactivated. On the phone, they come when the app is
        /// resumed or leaves the foreground.
        /// </summary>
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        internal void OnLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        internal void OnClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }

    public class ApplicationBar
    {
        private readonly List<ApplicationBarMenuItem> menuItems = new List<ApplicationBarMenuItem>();

        public List<ApplicationBarMenuItem> MenuItems
        {
            get { return menuItems; }
        }
    }

    public class ApplicationBarMenuItem
    {
        public ApplicationBarMenuItem()
        {
            IsEnabled = true;
        }

        public event EventHandler Click;

        public string Text { get; set; }

        public bool IsEnabled { get; set; }

        internal void Tap()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }
    }
}
