// Stand-in for the Torlavex framework's app base (AppManager), not the maker's code: one instance
// holding the channel, the account and the billing service, and a plain developer window.
using System.Windows;
using System.Windows.Controls;

namespace Torlavex.AppBase
{
    /// <summary>
    /// The application's services; the program sets AppInfo.Platform at start.
    /// </summary>
    public class AppManager
    {
        public static AppManager Current { get; } = new AppManager();

        public AppInfo AppInfo { get; } = new AppInfo();

        public Account Account { get; } = new Account();

        public Payment Payment { get; } = new Payment();

        /// <summary>
        /// A plain window showing the channel and the user's state.
        /// </summary>
        public void OpenDevWindow()
        {
            new Window
            {
                Title = "Dev",
                Width = 320,
                Height = 180,
                Content = new TextBlock
                {
                    Margin = new Thickness(12),
                    Text = $"Platform: {AppInfo.Platform}\nLogin: {Account.IsLogin}\nUser: {Account.User.Id}\nVIP: {Account.User.IsVip}\nPermanent VIP: {Account.User.IsPermanentVip}"
                }
            }.Show();
        }
    }

    public class AppInfo
    {
        public Torlavex.Models.App.PublishPlatform Platform { get; set; }
    }
}
