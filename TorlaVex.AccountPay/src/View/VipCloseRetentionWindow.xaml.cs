/*
 * Code-behind for a window built from its XAML that closes from a button and disposes its data
 * context after it closes.
 */
using Torlavex.AppBase;
using Torlavex.UI;
using Torlavex.AppBase.Pay;
using System;
using System.Windows;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// VipCloseRetentionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VipCloseRetentionWindow : Window
    {
        public VipCloseRetentionWindow()
        {
            InitializeComponent();
            // Runs after every close, including the button's, and disposes the DataContext if it
            // implements IDisposable.
            Closed += (sender, e) => (DataContext as IDisposable)?.Dispose();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
