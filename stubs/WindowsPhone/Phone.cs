// Stand-in for the phone itself: plays the host's part for one app, headless. The screen is text,
// taps are labels.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.IO.IsolatedStorage;
using System.Xml.Linq;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.GamerServices;

namespace System.Windows
{
    public class Phone
    {
        // What the phone shows beside the app since the last input: messages and launches.
        internal static readonly List<string> Said = new List<string>();

        readonly Assembly app;
        readonly string storeFolder;
        readonly Dictionary<string, Action> taps = new Dictionary<string, Action>();
        string ended;

        public Phone(Assembly app, string storeFolder)
        {
            this.app = app;
            this.storeFolder = storeFolder;
        }

        // Whether the app has ended: closed, sent away by the Start button, or failed.
        public bool Ended
        {
            get { return ended != null; }
        }

        // Where the app sent away by the Start button keeps its page stack, a line a page.
        string ResumeRecord
        {
            get { return Path.Combine(storeFolder, "resume"); }
        }

        PhoneApplicationFrame Frame
        {
            get { return PhoneApplicationFrame.Created; }
        }

        public void Launch()
        {
            ended = null;
            Run(() =>
            {
                IsolatedStorageSettings.Reset(storeFolder);
                Guide.Buttons = null;
                Activator.CreateInstance(app.GetTypes().First(type => type.IsSubclassOf(typeof(Application))));
                if (File.Exists(ResumeRecord))
                {
                    string[] pages = File.ReadAllLines(ResumeRecord);
                    File.Delete(ResumeRecord);
                    // IsApplicationInstancePreserved stays false here, so every resume looks like
                    // a return from tombstoning: the app and its pages are created afresh. A real
                    // phone often keeps the app dormant and reports the instance as preserved.
                    PhoneApplicationService.Current.OnActivated();
                    Frame.BackStack = pages.Take(pages.Length - 1).Select(page => (new Uri(page, UriKind.Relative), (PhoneApplicationPage)null)).ToList();
                    Frame.Show(new Uri(pages.Last(), UriKind.Relative), null, false, false);
                    return;
                }
                PhoneApplicationService.Current.OnLaunching();
                XElement manifest = XDocument.Load(app.GetManifestResourceStream("Properties/WMAppManifest.xml")).Root;
                string page = manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value;
                Frame.Show(new Uri("/" + page, UriKind.Relative), null, false, true);
            });
        }

        public void Tap(string label)
        {
            Run(() =>
            {
                Screen();
                if (Guide.Buttons?.Contains(label) == true)
                    Guide.Answer(Guide.Buttons.IndexOf(label));
                else if (Guide.Buttons == null && taps.TryGetValue(label, out Action tap))
                    tap();
                else
                    Said.Add("nothing to tap: " + label);
            });
        }

        public void Back()
        {
            Run(() =>
            {
                if (Guide.Buttons != null)
                    Guide.Answer(null);
                else if (!Frame.GoBack())
                    Close();
            });
        }

        // Closes the app, as Back on its first page does: Closing, then the settings are saved.
        public void Close()
        {
            Run(() =>
            {
                PhoneApplicationService.Current.OnClosing();
                IsolatedStorageSettings.ApplicationSettings.Save();
                ended = "the app has closed";
            });
        }

        // The Start button: the app is deactivated, its settings saved and its page stack recorded,
        // and it ends; the next Launch resumes it.
        public void Start()
        {
            Run(() =>
            {
                PhoneApplicationService.Current.OnDeactivated();
                IsolatedStorageSettings.ApplicationSettings.Save();
                File.WriteAllLines(ResumeRecord, Frame.BackStack.Select(page => page.Uri).Append(Frame.Source).Select(uri => uri.OriginalString));
                ended = "the app was sent away by the Start button";
            });
        }

        // Runs an input; an exception out of the app's code goes to Application.UnhandledException,
        // and when that leaves it unhandled the app ends.
        void Run(Action input)
        {
            if (Ended)
                return;
            Said.Clear();
            try
            {
                input();
            }
            catch (Exception exception)
            {
                if (exception is TargetInvocationException)
                    exception = exception.InnerException;
                if (!Application.Current.OnUnhandledException(exception))
                    ended = "the app ended: " + exception.GetType().Name + ": " + exception.Message;
            }
        }

        // The text of what the app shows: an open popup covers its page.
        public string Screen()
        {
            if (Ended)
                return ended;
            var lines = new List<string>();
            taps.Clear();
            object root = Application.Current.RootVisual;
            Popup popup = OpenPopup(root);
            Show(popup == null ? root : popup.Child, lines);
            if (popup == null && Frame.Content is PhoneApplicationPage page && page.ApplicationBar is IApplicationBar bar && bar.IsVisible)
            {
                ShowBar("appbar:", bar.Buttons, lines);
                if (bar.IsMenuEnabled)
                    ShowBar("menu:", bar.MenuItems, lines);
            }
            if (Guide.Buttons != null)
                lines.AddRange(new[] { Guide.Title, Guide.Text, string.Join(" ", Guide.Buttons.Select(button => "[" + button + "]")) });
            lines.AddRange(Said);
            return string.Join(Environment.NewLine, lines);
        }

        void ShowBar(string title, IList items, List<string> lines)
        {
            foreach (ApplicationBarMenuItem item in items)
            {
                title += " [" + item.Text + "]";
                taps[item.Text] = item.OnClick;
            }
            lines.Add(title);
        }

        void Show(object element, List<string> lines)
        {
            if ((element as UIElement)?.Visibility == Visibility.Collapsed)
                return;
            switch (element)
            {
                case Button button:
                    string label = button.Content as string ?? (button.Content as TextBlock)?.Text;
                    lines.Add("[" + label + "]");
                    taps[label] = button.OnClick;
                    return;
                case ToggleSwitch toggle:
                    lines.Add(toggle.Header + ": " + (toggle.IsChecked == true ? "On" : "Off"));
                    taps[toggle.Header.ToString()] = () => toggle.IsChecked = toggle.IsChecked != true;
                    return;
                case TextBlock text:
                    if (text.Text != "")
                        lines.Add(text.Text);
                    return;
                case AdControl ad:
                    lines.Add(ad.ToString());
                    return;
            }
            foreach (object child in Children(element))
                Show(child, lines);
        }

        static Popup OpenPopup(object element)
        {
            return element is Popup popup && popup.IsOpen ? popup : Children(element).Select(OpenPopup).FirstOrDefault(open => open != null);
        }

        static IEnumerable<object> Children(object element)
        {
            switch (element)
            {
                case Panel panel:
                    return panel.Children;
                case ItemsControl items:
                    return items.Items;
                case Border border:
                    return new[] { border.Child };
                case ContentControl content:
                    return new[] { content.Content };
                default:
                    return new object[0];
            }
        }
    }
}
