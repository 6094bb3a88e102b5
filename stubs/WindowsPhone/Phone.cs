// Stand-in for the phone itself: starts an app, shows its screen as text and takes the player's
// commands: type NAME TEXT, tap X, back.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public class Phone
    {
        // The start page that the app's manifest names.
        private const string StartPage = "/MainPage.xaml";
        private readonly Application app;
        private readonly List<string> notes = new List<string>();

        public Phone(Type appType)
        {
            Popup.Opened.Clear();
            MessageBox.Shown.Clear();
            app = (Application)Activator.CreateInstance(appType);
            PhoneApplicationService.Current.OnLaunching();
            app.Frame.Navigate(new Uri(StartPage, UriKind.Relative));
        }

        public bool Closed { get; private set; }

        private PhoneApplicationPage Page
        {
            get { return (PhoneApplicationPage)app.Frame.Content; }
        }

        public string Do(string command)
        {
            string[] words = command.Split(new[] { ' ' }, 3);
            if (words[0] == "type" && words.Length > 1)
            {
                TextBox box = Find<TextBox>(b => b.IsEnabled && b.Name == words[1]);
                if (box != null)
                    box.Text = words.Length > 2 ? words[2] : string.Empty;
                else
                    notes.Add(string.Format("no box to type in: {0}", words[1]));
            }
            else if (words[0] == "tap" && words.Length > 1)
                Tap(command.Substring(4));
            else if (command == "back")
                Back();
            else
                notes.Add(string.Format("commands: type NAME TEXT, tap X, back; not {0}", command));
            return Screen();
        }

        public string Screen()
        {
            StringBuilder screen = new StringBuilder();
            if (Closed)
                return screen.AppendLine("(the app is closed)").ToString();
            Print(screen, (FrameworkElement)app.RootVisual, 0);
            foreach (Popup popup in Popup.Opened)
            {
                screen.AppendLine("popup");
                Print(screen, (FrameworkElement)popup.Child, 1);
            }
            if (Page.ApplicationBar != null)
            {
                screen.AppendLine("application bar");
                foreach (ApplicationBarMenuItem item in Page.ApplicationBar.MenuItems)
                    screen.AppendFormat("  {0}{1}", item.Text, item.IsEnabled ? string.Empty : " (disabled)").AppendLine();
            }
            // In this stub, MessageBox.Show has already returned OK and the box is only listed
            // here. On the phone, Show waits until the player taps OK.
            foreach (string message in MessageBox.Shown)
                screen.AppendFormat("message box: {0} [OK]", message).AppendLine();
            foreach (string note in notes)
                screen.AppendFormat("phone: {0}", note).AppendLine();
            MessageBox.Shown.Clear();
            notes.Clear();
            return screen.Append("----").AppendLine().ToString();
        }

        private void Tap(string target)
        {
            ButtonBase button = Find<ButtonBase>(b => b.IsEnabled && (b.Name == target || b.Content as string == target));
            ApplicationBarMenuItem item = Find<ApplicationBarMenuItem>(i => i.IsEnabled && i.Text == target);
            if (button != null)
                button.Tap();
            else if (item != null)
                item.Tap();
            else
                notes.Add(string.Format("nothing to tap: {0}", target));
        }

        // The page's BackKeyPress first; unless cancelled, back in the frame, or the app closes.
        private void Back()
        {
            CancelEventArgs e = new CancelEventArgs();
            Page.OnBackKeyPress(e);
            if (e.Cancel)
                return;
            if (app.Frame.CanGoBack)
                app.Frame.GoBack();
            else
            {
                PhoneApplicationService.Current.OnClosing();
                Closed = true;
            }
        }

        // An open popup is over the page, so what it holds is found first.
        private T Find<T>(Func<T, bool> match) where T : class
        {
            IEnumerable<object> targets = Popup.Opened.AsEnumerable().Reverse().SelectMany(All).Concat(All(Page));
            if (Page.ApplicationBar != null)
                targets = targets.Concat(Page.ApplicationBar.MenuItems);
            return targets.OfType<T>().FirstOrDefault(match);
        }

        private static IEnumerable<FrameworkElement> All(FrameworkElement element)
        {
            return new[] { element }.Concat(element.Parts().OfType<FrameworkElement>().SelectMany(All));
        }

        private static void Print(StringBuilder screen, FrameworkElement element, int depth)
        {
            screen.Append(' ', depth * 2).Append(element.GetType().Name);
            if (!string.IsNullOrEmpty(element.Name))
                screen.Append(' ').Append(element.Name);
            string text = Caption(element);
            if (text != null)
                screen.Append(": ").Append(text);
            Control control = element as Control;
            if (control != null && !control.IsEnabled)
                screen.Append(" (disabled)");
            RadioButton radio = element as RadioButton;
            if (radio != null && radio.IsChecked == true)
                screen.Append(" (checked)");
            screen.AppendLine();
            foreach (FrameworkElement part in element.Parts().OfType<FrameworkElement>())
                Print(screen, part, depth + 1);
        }

        private static string Caption(FrameworkElement element)
        {
            if (element is TextBlock)
                return ((TextBlock)element).Text;
            if (element is TextBox)
                return string.Format("[{0}]", ((TextBox)element).Text);
            if (element is Pivot)
                return ((Pivot)element).Title as string;
            if (element is PivotItem)
                return ((PivotItem)element).Header as string;
            if (element is ContentControl)
                return ((ContentControl)element).Content as string;
            return null;
        }
    }
}
