/*
 * Picks the window and view-model pair for each account or payment screen according to the build's
 * publishing platform, and hands out fixed product id lists per channel. A single lazily created
 * instance is reached through Instance, and the class keeps no state beyond the OriginalPrice
 * field. Each Show method reads AppManager.Current.AppInfo.Platform and passes a view type and a
 * view-model type to the payment service's OpenCustomGoodsWindow. The Get methods switch on the
 * same platform value to return their id arrays, and SoftwareShutdownRetentionWindowModel reads
 * GetShutdownProductIds through Instance when it loads goods.
 */
using Torlavex.AppBase;
using Torlavex.Models.App;
using TorlaVex.AccountPay.View;
using TorlaVex.AccountPay.ViewModel;
using System.Windows;

namespace TorlaVex.AccountPay
{
    public class PayHelper
    {
        #region Instance
        /// <summary>
        /// Lock object that guards the first creation of the shared instance.
        /// </summary>
        private static readonly object lockObject = new object();
        private static PayHelper instance;

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static PayHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockObject)
                    {
                        if (instance == null)
                        {
                            instance = new PayHelper();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion

        public decimal OriginalPrice = 0;

        /// <summary>
        /// Vip界面
        /// </summary>
        public void ShowVipView(string source="Default",string owner= "Main")
        {
            // PublishPlatform.MicrosoftStore builds get the Microsoft VIP window and its Microsoft
            // pay view model, and every other platform gets the general VIP product window.
            // Neither branch passes an owner or window settings.
            if (AppManager.Current.AppInfo.Platform == PublishPlatform.MicrosoftStore)
            {
                //微软版本，跳转到国际版界面
                AppManager.Current.Payment.OpenCustomGoodsWindow(
                        typeof(View.MicrosoftVipWindow),
                        typeof(ViewModel.MicrosoftVipViewModel),
                        owner: null,
                        windowSettings: null
                        );
            }
            else
            {
                AppManager.Current.Payment.OpenCustomGoodsWindow(
                        typeof(View.VipProductWindowsView),
                        typeof(ViewModel.VipProductWindowsModel),
                        owner: null,
                        windowSettings: null
                        );
            }
        }

        /// <summary>
        /// 用户中心
        /// </summary>
        public async void ShowUserInfo(string windowName = "MainWindow")
        {
            // A logged-in user gets the user centre as a non-modal child of the main window,
            // centred on it and kept off the taskbar. Otherwise only the login flow runs, and the
            // user centre is not opened after it.
            if (AppManager.Current.Account.IsLogin)
            {
                var userInfo = new UserInfoWindow();
                userInfo.Owner = Application.Current.MainWindow;
                userInfo.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                userInfo.ShowInTaskbar = false;
                userInfo.Show();
            }
            else
            {
                await AppManager.Current.Account.LoginAsync();
            }
        }

        /// <summary>
        /// 弹出关闭挽留界面
        /// </summary>
        public void ShowRetainPopup()
        {
            // On PublishPlatform.MicrosoftStore builds the retention window is paired with the
            // Microsoft close-retain view model, so it gets that model's countdown and Microsoft
            // pay command.
            if (AppManager.Current.AppInfo.Platform == PublishPlatform.MicrosoftStore)
            {
                //微软版本，单独的挽留界面
                AppManager.Current.Payment.OpenCustomGoodsWindow(
                    typeof(VipCloseRetentionWindow),
                    typeof(MicrosoftCloseRetainWindowModel),
                    owner: null,
                    windowSettings: null
                    );

            }
            else
            {
                AppManager.Current.Payment.OpenCustomGoodsWindow(
                    typeof(VipProductRetainWindowsView),
                    typeof(VipProductRetainWindowsViewModel),
                    owner: null,
                    windowSettings: null
                    );
            }

        }

        public void ShowShutdownRetention()
        {
            // Uses the same platform split as the retain popup, but for shutdown. The general
            // branch uses the view model that fetches its goods through GetShutdownProductIds.
            if (AppManager.Current.AppInfo.Platform == PublishPlatform.MicrosoftStore)
            {
                //微软版本，跳转到国际版界面
                AppManager.Current.Payment.OpenCustomGoodsWindow(
                        typeof(View.MicrosoftCloseRetainWindow),
                        typeof(ViewModel.MicrosoftCloseRetainWindowModel),
                        owner: null,
                        windowSettings: null
                        );
            }
            else
            {
                //通用版关闭挽留界面
                AppManager.Current.Payment.OpenCustomGoodsWindow(
                typeof(View.SoftwareShutdownRetentionWindow),
                typeof(ViewModel.SoftwareShutdownRetentionWindowModel),
                owner: null,
                windowSettings: null
                );
            }
        }


        /// <summary>
        /// 获取授权Id
        /// </summary>
        /// <returns></returns>
        public string[] GetProductIds()
        {
            // PublishPlatform.Qihu360 yields null rather than an empty array, so callers must
            // handle that. PublishPlatform.Lenovo and PublishPlatform.Official each have their own
            // three ids, and any other platform falls to the default set.
            switch (AppManager.Current.AppInfo.Platform)
            {   //不同渠道包使用不同的授权ID
                case PublishPlatform.Qihu360:
                    return null;
                case PublishPlatform.Lenovo:
                    return new string[] { "02793", "02795", "02796" };
                case PublishPlatform.Official:
                    return new string[] { "03167", "03170", "03171" };
                default:
                    return new string[] { "0784", "0785", "0786" };
            }
        }
        /// <summary>
        /// 获取挽留授权Id
        /// </summary>
        /// <returns></returns>
        public string[] GetRetainProductIds()
        {
            // Each channel gets one retain id, in the same platform order as GetProductIds, and
            // PublishPlatform.Qihu360 again gets null.
            switch (AppManager.Current.AppInfo.Platform)
            {   //不同渠道包使用不同的授权ID
                case PublishPlatform.Qihu360:
                    return null;
                case PublishPlatform.Lenovo:
                    return new string[] { "02794" };
                case PublishPlatform.Official:
                    return new string[] { "03168" };
                default:
                    return new string[] { "0787" };
            }

        }
        /// <summary>
        /// 获取挽留授权Id
        /// </summary>
        /// <returns></returns>
        public string[] GetShutdownProductIds()
        {
            // SoftwareShutdownRetentionWindowModel.LoadGoodsAsync passes this list to
            // GetGoodsByIdsAsync, so for PublishPlatform.Qihu360 it passes null. Any exception
            // that follows leaves that window showing its demo goods.
            switch (AppManager.Current.AppInfo.Platform)
            {   //不同渠道包使用不同的授权ID
                case PublishPlatform.Qihu360:
                    return null;
                case PublishPlatform.Lenovo:
                    return new string[] { "02798" };
                case PublishPlatform.Official:
                    return new string[] { "03169" };
                default:
                    return new string[] { "02799" };
            }

        }

    }
}
