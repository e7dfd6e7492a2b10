// Stand-in for the phone SDK's controls that the app and its XAML use: they hold their content,
// and the phone (class Phone) prints them and taps them.
using System.Collections.Generic;
using System.Windows.Markup;

namespace System.Windows.Controls
{
    [ContentProperty("Content")]
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl
    {
    }

    public class Button : ContentControl
    {
        public Media.Brush BorderBrush { get; set; }

        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public TextWrapping TextWrapping { get; set; }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    [ContentProperty("Child")]
    public class Border : FrameworkElement
    {
        public UIElement Child { get; set; }
    }

    [ContentProperty("Items")]
    public class ItemsControl : FrameworkElement
    {
        public List<object> Items { get; } = new List<object>();
    }

    public class ListBox : ItemsControl
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    // Shown over the page while open.
    [ContentProperty("Child")]
    public class Popup : FrameworkElement
    {
        public bool IsOpen { get; set; }
        public UIElement Child { get; set; }
    }
}

namespace System.Windows.Media
{
    public abstract class Brush
    {
    }
}
