/*
 * Title bar control that turns its buttons and double-clicks into events for the hosting window to
 * act on, and opens the account, VIP, review and "More" pages. The constructor subscribes to
 * account changes and then runs that handler once, so the sign-in text is right before any change
 * event arrives. Closing is two-step for non-VIP users: the shutdown-retention dialog comes first,
 * and the close goes ahead only if the user is still not VIP afterwards. One package channel hides
 * the More and complaint buttons.
 */
using FactoryControl;
using Torlavex.AppBase;
using TorlaVex.AccountPay;
using TorlaVex.AnalysisReport;
using TorlaVex.Config;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using VoiceChanger.Util;
using VoiceChanger.ViewModel;

namespace VoiceChanger.View
{
    /// <summary>
    /// 标题栏
    /// </summary>
    public partial class Title : UserControl
    {
        public event Action CloseEvent;
        public event Action MaxEvent;
        public event Action HideEvent;
        public event Action DoubleClickEvent;

        public Title()
        {
            InitializeComponent();

            this.MouseDoubleClick += Title_MouseDoubleClick;
            // The subscription is made before the manual call below, so a user change that happens
            // from here on still updates the text.
            AppManager.Current.Account.UserChanged += Account_UserChanged;
            // Runs the handler once by hand, because at startup no change event has fired yet.
            Account_UserChanged(this, EventArgs.Empty);
            #region 不显示的板块
            // Only this package channel loses the two buttons; every other channel keeps the
            // visibility set in XAML.
            if (AccountConfig.PackageChannel == Torlavex.Models.App.PublishPlatform.YYB)
            {
                btnMore.Visibility = Visibility.Collapsed;
                ComplainBtn.Visibility = Visibility.Collapsed;
            }
            #endregion
        }

        private void Title_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DoubleClickEvent?.Invoke();
        }

        /// <summary>
        /// Shows the signed-in user's id, or a sign-in prompt when signed out.
        /// </summary>
        private void Account_UserChanged(object sender,EventArgs e)
        {
            Logintext.Text = AppManager.Current.Account.IsLogin ? AppManager.Current.Account.User.Id : "登录";
        }

        
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The VIP flag is read again after the retention dialog call. A user who is VIP by
            // then stays in the app, and CloseEvent is not raised.
            if (!AppManager.Current.Account.User.IsVip)
            {
                PayHelper.Instance.ShowShutdownRetention();
                if (AppManager.Current.Account.User.IsVip)
                {
                    return;
                }
            }

            CloseEvent?.Invoke();
        }

        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            MaxEvent?.Invoke();
        }

        private void btnHide_Click(object sender, RoutedEventArgs e)
        {
            HideEvent?.Invoke();
        }

        private void btnEvalution_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("ms-windows-store://review/?ProductId=PRODUCT_ID");
        }

        private void btnMore_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the main view model's content for a new More page rather than opening a
            // window; the same page is not reused.
            App.Locator.Main.Content = new More();
        }

        private void user_Click(object sender, RoutedEventArgs e)
        {
            AnalysisReportHelper.Report_ClickLogin();

            Application.Current.Dispatcher.Invoke(() =>
            {
                PayHelper.Instance.ShowUserInfo("MainWindow");
            });
        }

        private void OpenVip_Click(object sender,RoutedEventArgs e)
        {
            // The report is tagged with the home-page source, so the same VIP view can be told
            // apart from other entry points.
            AnalysisReportHelper.Report_OpenVipPage("首页打开");
            PayHelper.Instance.ShowVipView("Default", "Main");
        }
    }
}
