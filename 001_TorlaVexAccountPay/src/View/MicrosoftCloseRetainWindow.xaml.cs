using Torlavex.AppBase;
using Torlavex.UI;
using Torlavex.AppBase.Pay;
using System.Windows;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// MicrosoftCloseRetainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MicrosoftCloseRetainWindow : Window
    {
        /// <summary>
        /// Layout comes entirely from the XAML, and this window has no handlers.
        /// </summary>
        public MicrosoftCloseRetainWindow()
        {
            InitializeComponent();
        }
    }
}
