/*
 * Ties a settings switch to the shared static App.AllowReadingLocation flag. On load the switch
 * shows the flag's current value, and the checked and unchecked handlers write each change back.
 * App then saves the flag to isolated storage when the app is deactivated or closing.
 */
using System.Windows;
using Microsoft.Phone.Controls;

namespace WhatWomenMean
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        public SettingsPage()
        {
            InitializeComponent();
        }

        private void SettingsPage_Loaded(object sender, RoutedEventArgs e)
        {
            EnableLocationSwitch.IsChecked = App.AllowReadingLocation;
        }

        private void EnableLocationSwitch_Checked(object sender, RoutedEventArgs e)
        {
            App.AllowReadingLocation = true;
        }

        private void EnableLocationSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            App.AllowReadingLocation = false;
        }
    }
}
