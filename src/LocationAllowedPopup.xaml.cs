/*
 * A popup control that turns two button clicks into events: the allow button raises
 * LocationAllowed and the disallow button raises LocationNotAllowed, each with empty event args.
 * The control does not close itself, so whoever listens decides what the answer does.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace WhatWomenMean
{
    public partial class LocationAllowedPopup : UserControl
    {
        public event EventHandler LocationAllowed;
        public event EventHandler LocationNotAllowed;

        public LocationAllowedPopup()
        {
            InitializeComponent();
        }

        void AllowLocationButton_Click(object sender, RoutedEventArgs e)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave a null delegate to invoke.
            var locationAllowedHandler = this.LocationAllowed;
            if (locationAllowedHandler != null)
            {
                locationAllowedHandler(this, EventArgs.Empty);
            }
        }

        void DisallowLocationButton_Click(object sender, RoutedEventArgs e)
        {
            var locationNotAllowedHandler = this.LocationNotAllowed;
            if (locationNotAllowedHandler != null)
            {
                locationNotAllowedHandler(this, EventArgs.Empty);
            }
        }
    }
}
