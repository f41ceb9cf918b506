/*
 * Code-behind for a window built from its XAML with two button handlers: one opens the payment
 * view through PayHelper, the other closes this window.
 */
using Torlavex.AppBase;
using Torlavex.UI;
using Torlavex.AppBase.Pay;
using System.Windows;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// UserInfoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UserInfoWindow : Window
    {
        public UserInfoWindow()
        {
            InitializeComponent();
        }

        private void ButtonUserPay_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            // Goes through the shared PayHelper instance with two fixed arguments; this window
            // stays open afterwards.
            PayHelper.Instance.ShowVipView("Default", "Main");

        }

        private void ButtonClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            this.Close();
        }
    }
}
