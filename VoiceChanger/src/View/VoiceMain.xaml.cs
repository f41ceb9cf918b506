using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace VoiceChanger.View
{
    /// <summary>
    /// VoiceMain.xaml 的交互逻辑
    /// </summary>
    public partial class VoiceMain : UserControl
    {
        public VoiceMain()
        {
            // InitializeComponent loads the XAML; btnBack stays null until it has run.
            InitializeComponent();
           
        }

        /// <summary>
        /// Back to the home page; the voice list unchecks its voices on "CancelReturn".
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            App.Locator.Main.Content = new Main();
            Messenger.Default.Send<object>(null, "CancelReturn");
        }
    }
}
