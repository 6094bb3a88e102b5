// Stand-in for the Windows Phone runtime (Silverlight's System.Windows): only what GuessPivot uses.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Phone.Controls;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        private readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public event RoutedEventHandler Loaded;

        public string Name { get; set; }

        public object DataContext { get; set; }

        public object FindName(string name)
        {
            object element;
            names.TryGetValue(name, out element);
            return element;
        }

        internal void Register(string name, object element)
        {
            names[name] = element;
        }

        internal virtual IEnumerable<object> Parts()
        {
            return Enumerable.Empty<object>();
        }

        // As on the phone, Loaded reaches the element first, then everything under it.
        internal void RaiseLoaded()
        {
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
            foreach (FrameworkElement part in Parts().OfType<FrameworkElement>())
                part.RaiseLoaded();
        }
    }

    public class Application
    {
        private readonly List<object> lifetimeObjects = new List<object>();

        public Application()
        {
            Current = this;
            Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; private set; }

        public IList ApplicationLifetimeObjects
        {
            get { return lifetimeObjects; }
        }

        // The frame that the app creates; the phone navigates it to the start page.
        internal PhoneApplicationFrame Frame { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Xaml.Fill(component, Xaml.Read(component.GetType().Assembly, resourceLocator), component, null);
        }
    }

    public class SilverlightHost
    {
        public SilverlightHost()
        {
            Settings = new Settings();
        }

        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public enum MessageBoxButton
    {
        OK
    }

    public enum MessageBoxResult
    {
        OK
    }

    public static class MessageBox
    {
        // What the player has not yet seen; the phone shows it with the next screen.
        internal static readonly List<string> Shown = new List<string>();

        public static MessageBoxResult Show(string messageBoxText)
        {
            Shown.Add(messageBoxText);
            return MessageBoxResult.OK;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return Show(string.Format("{0}: {1}", caption, messageBoxText));
        }
    }

    /// <summary>
    /// Keeps its XAML and builds it anew for each item, with {Binding P} reading P of that item.
    /// </summary>
    public class DataTemplate
    {
        internal Xml.Linq.XElement Content { get; set; }

        internal object Component { get; set; }

        internal FrameworkElement Build(object item)
        {
            return (FrameworkElement)Xaml.Create(Content, Component, item);
        }
    }
}

namespace System.Windows.Markup
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}

// The app names these namespaces in its using lines without using a type of them.
namespace System.Windows.Ink
{
    public class StrokeCollection
    {
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
    }
}
