using Torlavex.AppBase;
using Torlavex.UI;
using Torlavex.AppBase.Pay;
using System;
using System.Windows;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// MicrosoftCloseRetainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MicrosoftCloseRetainWindow : Window
    {
        /// <summary>
        /// Layout comes entirely from the XAML. Closing releases the view model's countdown.
        /// </summary>
        public MicrosoftCloseRetainWindow()
        {
            InitializeComponent();
            Closed += (sender, e) => (DataContext as IDisposable)?.Dispose();
        }
    }
}
