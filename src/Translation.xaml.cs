/*
 * Shows the question, translation and tip of one phrase, picked by the index that MainPage passes
 * in the "Button" query parameter, for example Button=2 for the third phrase. Like MainPage, it
 * keeps one ad control and places it into AdBorder on arrival and removes it when leaving.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Advertising.Mobile.UI;
using System;
using System.Windows;
using System.Windows.Controls;

namespace WhatWomenMean
{
    public partial class Translation : PhoneApplicationPage
    {
        Microsoft.Advertising.Mobile.UI.AdControl adControl;

        public Translation()
        {
            InitializeComponent();

            adControl = new Microsoft.Advertising.Mobile.UI.AdControl(App.AdControlApplicationId, App.AdControlAdUnitId, true);
            adControl.Height = 80;
            adControl.Width = 480;
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            int nr;
            // The query dictionary indexer expects the "Button" key that MainPage's phrase buttons
            // always supply.
            string buttonClicked = NavigationContext.QueryString["Button"];

            // An empty value leaves the three text blocks unchanged.
            if (buttonClicked.Length > 0)
            {
                // "2" parses to 2, and all three fields then come from App.MyPhrases[2].
                nr = Convert.ToInt32(buttonClicked);
                TBPhrase.Text = App.MyPhrases[nr].Question;
                TBTranslation.Text = App.MyPhrases[nr].Translation;
                TBTip.Text = App.MyPhrases[nr].Tip;
            }
        }

        protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);

            // Detached so that OnNavigatedTo can reattach the same instance on return.
            AdBorder.Child = null;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Place the ad into the page UI:
            AdBorder.Child = adControl;
        }
    }
}
