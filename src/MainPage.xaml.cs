/*
 * Builds the main list of phrases as buttons whose names are their indexes in App.MyPhrases, and
 * sends a tapped index to the translation page as a query string. The first time the page is
 * shown, the ad and application bar are hidden and the location popup opens. That popup's two
 * handlers record the answer, clear the first-start flag and bring the UI back. Later visits
 * attach the shared ad control, start a one-shot location fix if allowed, and count launches from
 * outside the app toward a one-time review prompt. The ad is detached when leaving and reattached
 * on arrival.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Net.NetworkInformation;
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Advertising.Mobile.UI;


namespace WhatWomenMean
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Created once per page instance and moved in and out of AdBorder on each navigation, so
        /// the same ad control is reused rather than rebuilt.
        /// </summary>
        Microsoft.Advertising.Mobile.UI.AdControl adControl;
        /// <summary>
        /// Stays null until GetCurrentLocation first runs, then is kept and restarted on later
        /// calls.
        /// </summary>
        private GeoCoordinateWatcher watcher = null;

        // Constructor
        public MainPage()
        {
            InitializeComponent();

            // Create the ad control dynamically
            adControl = new Microsoft.Advertising.Mobile.UI.AdControl(App.AdControlApplicationId, App.AdControlAdUnitId, true);
            adControl.Height = 80;
            adControl.Width = 480;

            // The running index becomes each button's name, so the third phrase gets the name "2".
            // Translation parses that name back into an index into App.MyPhrases.
            int nr = 0;

            foreach (Phrase item in App.MyPhrases)
            {
                ListOfPhrases.Items.Add(CreateButton(nr.ToString(), item.Question));
                nr += 1;
            }           
        }

        Button CreateButton(string btnName, string phrase)
        {
            Button b = new Button();
            b.BorderBrush = null;
            b.Name = btnName;
            b.Click += new RoutedEventHandler(b_Click);

            TextBlock text = new TextBlock();
            text.Text = phrase;
            text.TextWrapping = System.Windows.TextWrapping.Wrap;

            b.Content = text;

            return b;
        }

        void b_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b != null)
            {
                // Button "2", for example, navigates to /Translation.xaml?Button=2.
                NavigationService.Navigate(new Uri("/Translation.xaml?Button=" + b.Name, UriKind.Relative));
            }
        }

        protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);
            // Once collapsed, the Visible checks in OnNavigatedTo and the popup handlers skip
            // ShowScrollInfo, so the hint plays only while the border has not been collapsed.
            ScrollInfoBorder.Visibility = System.Windows.Visibility.Collapsed;

            // Detaching the ad lets OnNavigatedTo place the same control into AdBorder again,
            // because an element can have only one parent.
            AdBorder.Child = null;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // On first start everything else waits for the user's answer in the popup. Its
            // handlers then attach the ad and show the bar, and they also start location if it was
            // allowed.
            if (App.FirstApplicationStart)
            {
                AdBorder.Visibility = System.Windows.Visibility.Collapsed;
                ApplicationBar.IsVisible = false;
                //allow to have the coordinates for the location
                LocationAllowedPopup.IsOpen = true;
            }
            else
            {
                // Place the ad into the page UI:
                AdBorder.Child = adControl;
                if (App.AllowReadingLocation)
                    GetCurrentLocation();

                if (ScrollInfoBorder.Visibility == System.Windows.Visibility.Visible)
                {
                    ShowScrollInfo.Begin();
                }

                // IsNavigationInitiator is false when the navigation comes from outside the app,
                // such as a launch. Returning from Translation, About or Settings therefore does
                // not count as a start.
                if (!e.IsNavigationInitiator)
                {
                    App.NrAppStarts++;
                    // The prompt first appears on the 11th counted start and keeps appearing until
                    // AppReviewed is set. It is skipped while the network interface type is
                    // Ethernet.
                    if (App.NrAppStarts > 10 && !App.AppReviewed && NetworkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet)
                    {
                        List<string> buttons = new List<string>();
                        buttons.Add("Yes");
                        buttons.Add("No");

                        String message = "\nThank you for using 'WhatWomenMean'!\n\nWould you like to take a few seconds to rate and review this application?";
                        String title = "'WhatWomenMean' is asking for feedback!";

                        // Button index 0 ("Yes") is the default. EnteredAnswer runs as the
                        // callback once the box is dismissed.
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(title, message, buttons, 0,
                            Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Alert, EnteredAnswer, null);
                    }
                }
            }
        }

        private void EnteredAnswer(IAsyncResult ar)
        {
            // The result is the index of the pressed button, in the order the buttons were added,
            // or null when no button was chosen.
            int? returnedButton = Microsoft.Xna.Framework.GamerServices.Guide.EndShowMessageBox(ar);

            if (returnedButton != null)
            {
                if (returnedButton == 0)
                {
                    try
                    {
                        MarketplaceReviewTask marketplaceReviewTask = new MarketplaceReviewTask();
                        marketplaceReviewTask.Show();
                    }
                    catch (Exception exc)
                    {
                        // The error is shown through Dispatcher.BeginInvoke so that the message
                        // box runs on the UI thread.
                        Dispatcher.BeginInvoke(() => MessageBox.Show(exc.Message, "Can't submit a review right now!", MessageBoxButton.OK));
                    }
                }
            }

            // Set after any outcome, including "No" and dismissal, so the prompt condition fails
            // from then on.
            App.AppReviewed = true;
        }

        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

        private void Settings_Click(object sender, System.EventArgs e)
        {
            NavigationService.Navigate(new Uri("/SettingsPage.xaml", UriKind.Relative));
        }

        private void LocationAllowedPopup_LocationAllowed(object sender, EventArgs e)
        {
            // Clearing the flag sends later OnNavigatedTo calls down the normal path. The next
            // lines undo the hiding done on first start.
            App.FirstApplicationStart = false;
            App.AllowReadingLocation = true;
            LocationAllowedPopup.IsOpen = false;

            AdBorder.Child = adControl;
            ApplicationBar.IsVisible = true;
            AdBorder.Visibility = System.Windows.Visibility.Visible;

            GetCurrentLocation();
            if (ScrollInfoBorder.Visibility == System.Windows.Visibility.Visible)
            {
                ShowScrollInfo.Begin();
            }
        }

        /// <summary>
        /// Same restore as the allow handler, but location is neither recorded as allowed nor
        /// requested.
        /// </summary>
        private void LocationAllowedPopup_LocationNotAllowed(object sender, EventArgs e)
        {
            App.FirstApplicationStart = false;
            App.AllowReadingLocation = false;

            AdBorder.Child = adControl;
            ApplicationBar.IsVisible = true;
            AdBorder.Visibility = System.Windows.Visibility.Visible;

            LocationAllowedPopup.IsOpen = false;
            if (ScrollInfoBorder.Visibility == System.Windows.Visibility.Visible)
            {
                ShowScrollInfo.Begin();
            }
        }

        /// <summary>
        /// The first call builds a high-accuracy watcher with a 20 m movement threshold and
        /// subscribes its handler once. Every call then starts it.
        /// </summary>
        private void GetCurrentLocation()
        {
            if (watcher == null)
            {
                watcher = new GeoCoordinateWatcher(GeoPositionAccuracy.High);
                watcher.MovementThreshold = 20;

                watcher.StatusChanged += (s, e) =>
                {
                    if (e.Status == GeoPositionStatus.Ready)
                    {
                        // The first fix is copied into the ad's coordinates, and the watcher is
                        // stopped, so each start yields at most one position update for the ad.
                        adControl.Latitude = watcher.Position.Location.Latitude;
                        adControl.Longitude = watcher.Position.Location.Longitude;
                        watcher.Stop();
                    }
                    // The hint is shown only when location is disabled because permission was
                    // denied.
                    if (e.Status == GeoPositionStatus.Disabled && watcher.Permission == GeoPositionPermission.Denied)
                    {
                        MessageBox.Show("Use Phone Settings to allow access to location information", "Access Denied!", MessageBoxButton.OK);
                    }
                };
            }

            watcher.Start();
        }
    }
}
