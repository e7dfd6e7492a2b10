/*
 * Code-behind for a user control that only loads its XAML-defined layout and adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WhatWomenMean
{
    public partial class MyPhraseButton : UserControl
    {
        public MyPhraseButton()
        {
            InitializeComponent();
        }
    }
}
