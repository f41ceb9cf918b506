/*
 * Code-behind for a window built from its XAML, whose single button handler closes it.
 */
using System;
using Torlavex.AppBase;
using Torlavex.UI;
using Torlavex.AppBase.Pay;
using System.Windows;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// MicrosoftVipWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MicrosoftVipWindow : Window
    {
        public MicrosoftVipWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception raised while closing is caught and dropped, so the click handler never
            // throws.
            try
            {
                this.Close();
            }
            catch (Exception)
            {
                             
            }
           

        }
    }
}
