// Stand-ins for the services that the app hands work to: the ad service (serves no ads), the
// Marketplace launchers and the XNA Guide's message box. The phone (class Phone) shows what they would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Microsoft.Advertising.Mobile.UI
{
    public class AdControl : FrameworkElement
    {
        double? latitude, longitude;

        public AdControl(string applicationId, string adUnitId, bool isAutoRefreshEnabled)
        {
        }

        public double Latitude
        {
            get { return latitude ?? 0; }
            set { latitude = value; }
        }

        public double Longitude
        {
            get { return longitude ?? 0; }
            set { longitude = value; }
        }

        public override string ToString()
        {
            return latitude == null ? "[ad]" : string.Format(CultureInfo.InvariantCulture, "[ad near {0},{1}]", latitude, longitude);
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public enum MarketplaceContentType { Applications, Music }

    public class MarketplaceReviewTask
    {
        public void Show()
        {
            System.Windows.Phone.Said.Add("marketplace: review this app");
        }
    }

    public class MarketplaceSearchTask
    {
        public string SearchTerms { get; set; }
        public MarketplaceContentType ContentType { get; set; }

        public void Show()
        {
            System.Windows.Phone.Said.Add("marketplace: search " + ContentType + " for " + SearchTerms);
        }
    }
}

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    // The phone shows the box and returns at once; the box's answer calls the callback.
    public static class Guide
    {
        // The open box, or null buttons when none is open.
        internal static string Title, Text;
        internal static List<string> Buttons;
        static AsyncCallback answered;

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton,
            MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Title = title;
            Text = text;
            Buttons = buttons.ToList();
            answered = callback;
            return Task.FromResult<int?>(null);
        }

        // The index of the tapped button, or null when Back dismissed the box.
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Task<int?>)result).Result;
        }

        internal static void Answer(int? button)
        {
            Buttons = null;
            answered?.Invoke(Task.FromResult(button));
        }
    }
}
