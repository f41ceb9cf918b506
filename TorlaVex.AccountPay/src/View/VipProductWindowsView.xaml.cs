/*
 * Code-behind for a window whose layout and behaviour come entirely from its XAML; the constructor
 * only loads it.
 */
using Torlavex.AppBase;
using Torlavex.UI;
using System.Windows;


namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// VipProductWindowsView.xaml 的交互逻辑
    /// </summary>
    public partial class VipProductWindowsView : Window
    {
        public VipProductWindowsView()
        {
            InitializeComponent();        
        }             
    }
}
