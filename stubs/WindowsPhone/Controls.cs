// Stand-in for the Windows Phone runtime (Silverlight's controls): only what GuessPivot uses.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public Control()
        {
            IsEnabled = true;
        }

        public bool IsEnabled { get; set; }

        // A disabled control cannot take the focus.
        public bool Focus()
        {
            // Here only IsEnabled decides the result, and no focus is actually moved.
            // Silverlight's Focus also returns false for a control that is not visible or cannot
            // take focus, and it really moves the focus.
            return IsEnabled;
        }
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        public object Content { get; set; }

        internal override IEnumerable<object> Parts()
        {
            return new[] { Content };
        }
    }

    public class UserControl : ContentControl
    {
    }

    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal virtual void Tap()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    public class Button : ButtonBase
    {
    }

    public class RadioButton : ButtonBase
    {
        // The group is the same GroupName, wherever the buttons are.
        private static readonly List<RadioButton> buttons = new List<RadioButton>();
        private bool? isChecked = false;

        public RadioButton()
        {
            buttons.Add(this);
        }

        public event RoutedEventHandler Checked;

        public string GroupName { get; set; }

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (value != true)
                    return;
                // In this stub, buttons with no GroupName all form one group wherever they are. In
                // Silverlight, such buttons are grouped by their parent.
                foreach (RadioButton other in buttons.Where(b => b != this && b.GroupName == GroupName))
                    other.IsChecked = false;
                if (Checked != null)
                    Checked(this, new RoutedEventArgs());
            }
        }

        internal override void Tap()
        {
            IsChecked = true;
            base.Tap();
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class TextChangedEventArgs : RoutedEventArgs
    {
    }

    public class TextBox : Control
    {
        private string text = string.Empty;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get { return text; }
            set
            {
                if (text == value)
                    return;
                text = value;
                if (TextChanged != null)
                    TextChanged(this, new TextChangedEventArgs());
            }
        }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        private readonly List<UIElement> children = new List<UIElement>();

        public List<UIElement> Children
        {
            get { return children; }
        }

        internal override IEnumerable<object> Parts()
        {
            return children;
        }
    }

    public class StackPanel : Panel
    {
    }

    public class Canvas : Panel
    {
        public Brush Background { get; set; }
    }

    [ContentProperty("Items")]
    public class ItemsControl : Control
    {
        private readonly List<object> items = new List<object>();

        public List<object> Items
        {
            get { return items; }
        }

        public IEnumerable ItemsSource { get; set; }

        public DataTemplate ItemTemplate { get; set; }

        internal override IEnumerable<object> Parts()
        {
            if (ItemsSource == null)
                return items;
            // In this stub, every call builds fresh elements from ItemTemplate, and no ListBoxItem
            // goes around them. An item with no template is passed on as it is, where Silverlight
            // would show its ToString().
            return ItemsSource.Cast<object>().Select(i => ItemTemplate == null ? i : ItemTemplate.Build(i)).ToList();
        }
    }

    public class ListBox : ItemsControl
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    [ContentProperty("Child")]
    public class Popup : FrameworkElement
    {
        // Open popups are shown over the page, the last one on top.
        internal static readonly List<Popup> Opened = new List<Popup>();
        private bool isOpen;

        public UIElement Child { get; set; }

        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                if (isOpen == value)
                    return;
                isOpen = value;
                if (!value)
                {
                    Opened.Remove(this);
                    return;
                }
                Opened.Add(this);
                ((FrameworkElement)Child).RaiseLoaded();
            }
        }

        internal override IEnumerable<object> Parts()
        {
            return new[] { Child };
        }
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
    }

    public static class Colors
    {
        public static Color Transparent
        {
            // In this stub, only the alpha is set. Silverlight's Transparent is white with zero
            // alpha.
            get { return new Color { A = 0 }; }
        }
    }

    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
