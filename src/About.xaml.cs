/*
 * Handles two buttons on the about page, each launching a Marketplace task: one opens this app's
 * review screen, the other runs a search with a fixed term.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using Microsoft.Advertising.Mobile.UI;

namespace WhatWomenMean
{
    public partial class About : PhoneApplicationPage
    {
        public About()
        {
            InitializeComponent();
        }

        private void BtnReview_Click(object sender, RoutedEventArgs e)
        {
            MarketplaceReviewTask reviewTask = new MarketplaceReviewTask();
            reviewTask.Show();
        }

        private void BtnMore_Click(object sender, RoutedEventArgs e)
        {
            MarketplaceSearchTask searchTask = new MarketplaceSearchTask();
            searchTask.SearchTerms = "GardaVel";
            // Limiting the content type to applications keeps other kinds of Marketplace content
            // out of the search results.
            searchTask.ContentType = MarketplaceContentType.Applications;
            searchTask.Show();
        }
    }
}
