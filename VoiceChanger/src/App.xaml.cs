/*
 * Before WPF start-up runs and the main window is shown, the app base's platform is set from the
 * configured package channel. App.Locator reads the view model locator from the application
 * resources.
 */
using System.Windows;
using Torlavex.AppBase;
using TorlaVex.Config;
using VoiceChanger.ViewModel;

namespace VoiceChanger
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The ViewModelLocator of the resources.
        /// </summary>
        public static ViewModelLocator Locator => (ViewModelLocator)Current.Resources["Locator"];

        protected override void OnStartup(StartupEventArgs e)
        {
            AppManager.Current.AppInfo.Platform = AccountConfig.PackageChannel;
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
