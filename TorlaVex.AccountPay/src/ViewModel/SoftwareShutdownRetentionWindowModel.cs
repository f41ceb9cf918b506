/*
 * Backs the general shutdown retention window: it picks out the WxPay and AliPay pay types, flags
 * PublishPlatform.Lenovo and PublishPlatform.Qihu360 builds for the view, loads the shutdown
 * products named by PayHelper, and runs an end-of-day countdown. The constructor sets the platform
 * flags and pay types, then subscribes to a static DispatcherTimer shared by all instances, and
 * each tick recomputes four countdown strings. Dispose must run when the window closes to detach
 * the handler. LoadGoodsAsync shows demo goods first, then replaces them with fetched goods sorted
 * by descending price and selects the most expensive.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;
using Torlavex.UI.Mvvm;

namespace TorlaVex.AccountPay.ViewModel
{
    /// <summary>
    /// 软件关闭保留窗口
    /// </summary>
    public class SoftwareShutdownRetentionWindowModel : GoodsWindowVm, IDisposable
    {
        private PayTypeInfo paytypeali;
        private PayTypeInfo paytypewx;

        /// <summary>
        /// 微信支付
        /// </summary>
        public PayTypeInfo PayTypeWx
        {
            get => paytypewx;
            set
            {
                paytypewx = value;
                SetValue(ref paytypewx, value);
            }
        }

        /// <summary>
        /// 支付宝支付
        /// </summary>
        public PayTypeInfo PayTypeAli
        {
            get => paytypeali;
            set
            {
                paytypeali = value;
                SetValue(ref paytypeali, value);
            }
        }


        private bool islenovointermodal;

        /// <summary>
        /// 是否联想跨界版本
        /// </summary>
        public bool IsLenovoIntermodal
        {
            get => islenovointermodal;
            set
            {
                islenovointermodal = value;
                SetValue(ref islenovointermodal, value);
            }
        }

        private bool isqihuintermodal;

        /// <summary>
        /// 360跨界版本
        /// </summary>
        public bool IsQihuIntermodal
        {
            get => isqihuintermodal;
            set
            {
                isqihuintermodal = value;
                SetValue(ref isqihuintermodal, value);
            }
        }


        private decimal originalprice;

        /// <summary>
        /// Unlike the other properties, this setter raises its change notification by name directly
        /// instead of going through SetValue.
        /// </summary>
        public decimal OriginalPrice
        {
            get => originalprice;
            set
            {
                originalprice = value;
                OnPropertyChanged("OriginalPrice");
            }
        }

        public SoftwareShutdownRetentionWindowModel()
        {
            // The backing fields are assigned directly, so no property setter runs here.
            // IsQihuIntermodal ends up true for both PublishPlatform.Qihu360 and
            // PublishPlatform.Lenovo, while IsLenovoIntermodal covers PublishPlatform.Lenovo only.
            this.islenovointermodal = AppManager.Current.AppInfo.Platform == Torlavex.Models.App.PublishPlatform.Lenovo;
            this.isqihuintermodal = AppManager.Current.AppInfo.Platform == Torlavex.Models.App.PublishPlatform.Qihu360 || AppManager.Current.AppInfo.Platform == Torlavex.Models.App.PublishPlatform.Lenovo;


            // Starts every slot at zero so the view has text until the first timer tick arrives.
            _firstNum = "0";
            _secondNum = "0";
            _thirdNum = "0";
            _fourthNum = "0";

            var types = AppManager.Current.Payment.GetAllPayTypes();

            // If several entries share a pay type, the last one wins. A pay type that never
            // appears leaves its property null.
            foreach (var item in types)
            {
                if (item.PayType == Torlavex.Models.App.PayType.WxPay)
                    PayTypeWx = item;

                if (item.PayType == Torlavex.Models.App.PayType.AliPay)
                    PayTypeAli = item;
            }

            // A fixed figure that is not derived from the loaded goods.
            OriginalPrice = 69;

            // The timer is static and shared with any other live instance, and this handler stays
            // attached until Dispose removes it.
            _dispatcherTimer.Tick += DispatcherTimer_Tick;
            _dispatcherTimer.Start();
        }

        /// <summary>
        /// Called when the window closes, so the shared timer no longer holds or updates this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            _dispatcherTimer.Tick -= DispatcherTimer_Tick;
        }


        protected override async Task LoadGoodsAsync()
        {
            // In design mode nothing is fetched, so the designer never calls the payment service.
            if (UIVm.IsInDesignMode)
                return;

            this.IsGoodsLoading = true;
            // Demo goods fill the list while the real fetch is pending, so the window is not empty
            // during the await. They are cleared once the real goods arrive.
            this.ShowDemoGoods();
            try
            {

                // The ids depend on the publishing platform, and for PublishPlatform.Qihu360 this
                // is null.
                var ids = PayHelper.Instance.GetShutdownProductIds();


                var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(ids);

                // Highest price first, and the first item becomes the selection below.
                goods = goods.OrderByDescending(p => p.Price).ToArray();
                GoodsCollection.Clear();
                foreach (var item in goods)
                {
                    this.GoodsCollection.Add(item);
                }


                SelectedGoods = GoodsCollection.FirstOrDefault();
            }
            catch
            {
                ShowDemoGoods();
            }

            this.IsGoodsLoading = false;

        }
        #region

        private string _firstNum;
        private string _secondNum;
        private string _thirdNum;
        private string _fourthNum;

        public string FirstNum
        {
            get => _firstNum;
            set
            {
                // Skipping equal values means each tick notifies only for the slots whose text
                // actually changed, which matters at about 24 ticks a second.
                if (_firstNum != value)
                {
                    SetValue(ref _firstNum, value);
                    OnPropertyChanged("FirstNum");
                }
            }
        }

        public string SecondNum
        {
            get => _secondNum;
            set
            {
                if (_secondNum != value)
                {
                    SetValue(ref _secondNum, value);
                    OnPropertyChanged("SecondNum");
                }
            }
        }

        public string ThirdNum
        {
            get => _thirdNum;
            set
            {
                if (_thirdNum != value)
                {
                    SetValue(ref _thirdNum, value);
                    OnPropertyChanged("ThirdNum");
                }
            }
        }

        public string FourthNum
        {
            get => _fourthNum;
            set
            {
                if (_fourthNum != value)
                {
                    SetValue(ref _fourthNum, value);
                    OnPropertyChanged("FourthNum");
                }
            }
        }

        #endregion
        /// <summary>
        /// One timer serves all instances, ticking about 24 times a second at Render priority.
        /// </summary>
        private static readonly DispatcherTimer _dispatcherTimer = new DispatcherTimer(DispatcherPriority.Render)
        {
            Interval = TimeSpan.FromMilliseconds(41),
        };

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            CalculateTime();
        }
        private void CalculateTime()
        {
            // Counts down to 23:59:59 today. For example, at 08:00:00.000 the span is 15:59:59,
            // which gives 15, 59, 59 and 000 below.
            var end = DateTime.Today.Add(new TimeSpan(23, 59, 59));
            var now = DateTime.Now;
            var remaining = end - now;

            var days = remaining.Days;
            var hours = remaining.Hours;
            var minutes = remaining.Minutes;
            var seconds = remaining.Seconds;
            var ms = remaining.Milliseconds;

            //处理跨天逻辑
            if (days < 2)
            {
                // Days are folded into hours so the first slot shows total hours, and three-digit
                // milliseconds fill the fourth slot.
                hours += days * 24;
                FirstNum = string.Format("{0:D2}", hours);
                SecondNum = string.Format("{0:D2}", minutes);
                ThirdNum = string.Format("{0:D2}", seconds);
                FourthNum = string.Format("{0:D3}", ms);
            }
            else
            {
                // With two or more days left, the layout becomes days, hours, minutes and seconds,
                // with no milliseconds.
                FirstNum = string.Format("{0:D2}", days);
                SecondNum = string.Format("{0:D2}", hours);
                ThirdNum = string.Format("{0:D2}", minutes);
                FourthNum = string.Format("{0:D2}", seconds);
            }
        }
    }
}
