// Stand-in for the phone SDK's navigation: the frame shows one page at a time, keeps the pages
// before it as its back stack, and raises the page's and the frame's navigation events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace System.Windows.Navigation
{
    public sealed class NavigationService
    {
        internal Microsoft.Phone.Controls.PhoneApplicationFrame Frame;

        public bool Navigate(Uri source)
        {
            return Frame.Navigate(source);
        }
    }

    public sealed class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString)
        {
            QueryString = queryString;
        }

        public IDictionary<string, string> QueryString { get; }
    }

    public class NavigationEventArgs : EventArgs
    {
        internal NavigationEventArgs(Uri uri, bool isNavigationInitiator)
        {
            Uri = uri;
            IsNavigationInitiator = isNavigationInitiator;
        }

        public Uri Uri { get; }
        public bool IsNavigationInitiator { get; }
    }

    public class NavigatingCancelEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        internal NavigationFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UserControl
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; internal set; }
        public IApplicationBar ApplicationBar { get; set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        // The frame that the app created last; the phone navigates it.
        internal static PhoneApplicationFrame Created;

        // The pages before the current one, oldest first; a page not yet created is null.
        internal List<(Uri Uri, PhoneApplicationPage Page)> BackStack = new List<(Uri, PhoneApplicationPage)>();
        internal Uri Source;

        public PhoneApplicationFrame()
        {
            Created = this;
        }

        public event NavigatedEventHandler Navigated;
        public event NavigationFailedEventHandler NavigationFailed;

        public bool Navigate(Uri source)
        {
            // This stub navigates at once: the page is shown and its events are raised before
            // Navigate returns, and it always returns true. The SDK frame navigates
            // asynchronously.
            Show(source, null, true, true);
            return true;
        }

        internal bool GoBack()
        {
            // With an empty back stack this stub returns false. The SDK frame's GoBack throws an
            // InvalidOperationException when CanGoBack is false.
            if (BackStack.Count == 0)
                return false;
            var (uri, page) = BackStack[BackStack.Count - 1];
            BackStack.RemoveAt(BackStack.Count - 1);
            Show(uri, page, true, false);
            return true;
        }

        // Shows the page at the uri: the given one, or a new one of the x:Class of the XAML there.
        internal void Show(Uri uri, PhoneApplicationPage page, bool initiator, bool forward)
        {
            string[] parts = uri.OriginalString.Split('?');
            Type pageType = page?.GetType() ?? XamlLoader.ClassOf(Application.Current.GetType().Assembly, parts[0]);
            if (pageType == null)
            {
                var failed = new NavigationFailedEventArgs(new InvalidOperationException("No XAML was found at the location '" + parts[0] + "'."));
                NavigationFailed?.Invoke(this, failed);
                if (!failed.Handled)
                    throw failed.Exception;
                return;
            }
            var old = Content as PhoneApplicationPage;
            old?.OnNavigatingFrom(new NavigatingCancelEventArgs());
            if (forward && old != null)
                BackStack.Add((Source, old));
            page = page ?? (PhoneApplicationPage)Activator.CreateInstance(pageType);
            page.NavigationService = new NavigationService { Frame = this };
            page.NavigationContext = new NavigationContext((parts.Length > 1 ? parts[1].Split('&') : new string[0])
                .Select(pair => pair.Split('=')).ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair[1])));
            Content = page;
            Source = uri;
            var args = new NavigationEventArgs(uri, initiator);
            page.OnNavigatedTo(args);
            Navigated?.Invoke(this, args);
            page.OnLoaded();
        }
    }

    // From the phone toolkit: a switch with a header.
    public class ToggleSwitch : ContentControl
    {
        bool? isChecked = false;

        public object Header { get; set; }

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                // Setting IsChecked to null raises Unchecked in this stub. The toolkit switch
                // raises Indeterminate for null.
                if (value == isChecked)
                    return;
                isChecked = value;
                (value == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs());
            }
        }

        public event EventHandler<RoutedEventArgs> Checked;
        public event EventHandler<RoutedEventArgs> Unchecked;
    }
}
