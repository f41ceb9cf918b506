/*
 * The main window is driven by its title bar control: close shuts the application down, hide
 * minimizes, and a double click toggles between maximized and normal.
 */
using System.Windows;

namespace VoiceChanger
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            title.CloseEvent += () => Application.Current.Shutdown();
            title.HideEvent += () => WindowState = WindowState.Minimized;
            title.DoubleClickEvent += ToggleMaximized;
        }

        private void ToggleMaximized()
        {
            WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }
    }
}
