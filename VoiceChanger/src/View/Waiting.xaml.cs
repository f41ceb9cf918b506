/*
 * Code-behind for a window that only loads its XAML-defined layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace VoiceChanger.View
{
    /// <summary>
    /// Waiting.xaml 的交互逻辑
    /// </summary>
    public partial class Waiting : Window
    {
        public Waiting()
        {
            InitializeComponent();
        }
    }
}
