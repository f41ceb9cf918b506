using System.Windows;
using System.Windows.Controls;

namespace VoiceChanger.View
{
    /// <summary>
    /// 首页
    /// </summary>
    public partial class Main : UserControl
    {
        public Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the recording dialog over the main window; after a recording the voice page shows.
        /// </summary>
        private void btnRecord_Click(object sender, RoutedEventArgs e)
        {
            VoiceRecord voiceRecord = new VoiceRecord();
            voiceRecord.Owner = Application.Current.MainWindow;
            voiceRecord.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (voiceRecord.ShowDialog() == true)
            {
                App.Locator.Main.Content = new VoiceMain();
            }
        }
    }
}
