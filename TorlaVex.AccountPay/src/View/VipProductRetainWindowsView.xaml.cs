/*
 * Code-behind for a window built from its XAML whose only logic is a button handler that closes
 * it.
 */
using Torlavex.AppBase;
using Torlavex.UI;
using Torlavex.AppBase.Pay;
using System.Windows;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// VipProductRetainWindowsView.xaml 的交互逻辑
    /// </summary>
    public partial class VipProductRetainWindowsView : Window
    {
        public VipProductRetainWindowsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired from the XAML button; closes the window directly.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
           this.Close();
        }
    }
}
