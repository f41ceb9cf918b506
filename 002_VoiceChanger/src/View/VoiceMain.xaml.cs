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
    }
}
