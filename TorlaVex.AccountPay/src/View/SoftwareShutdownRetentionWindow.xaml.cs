/*
 * Code-behind for a window built from its XAML whose only logic is cleaning up its data context
 * once the window has closed.
 */
using Torlavex.AppBase;
using Torlavex.UI;
using Torlavex.AppBase.Pay;
using System;
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// SoftwareShutdownRetentionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SoftwareShutdownRetentionWindow : Window
    {
        public SoftwareShutdownRetentionWindow()
        {
            InitializeComponent();
            // Disposes the DataContext after close only when it implements IDisposable; a null
            // DataContext is skipped.
            Closed += (sender, e) => (DataContext as IDisposable)?.Dispose();
        }
    }
}
