/*
 * Drives the Microsoft Store retention window: it loads one store product, orders it through a
 * Microsoft pay command, and shows a running countdown to the end of the current day. A static
 * DispatcherTimer shared by all instances calls CalculateTime on each tick, which splits the time
 * left into four strings for the view. Each instance subscribes in its constructor and must be
 * disposed to unsubscribe. LoadGoodsAsync fills GoodsCollection and selects the first item, which
 * MicrosoftPay then turns into an order.
 */
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace TorlaVex.AccountPay.ViewModel
{
    public class MicrosoftCloseRetainWindowModel : GoodsWindowVm, IDisposable
    {
        /// <summary>
        ///  微软支付
        /// </summary>
        public System.Windows.Input.ICommand MicrosoftPayCommand => EnsureCommand(MicrosoftPay);

        /// <summary>
        /// Builds an order from the selected goods and opens the pay window without awaiting it, so
        /// the command returns before that window completes.
        /// </summary>
        private void MicrosoftPay()
        {
            // With no goods loaded there is nothing to order.
            if (SelectedGoods == null)
            {
                return;
            }
            AppManager.Current.Payment.OpenPayWindowAsync(
                new OrderInfo
                {
                    PayType = Torlavex.Models.App.PayType.Microsoft,
                    GoodsId = this.SelectedGoods.Id,
                    Price = SelectedGoods.Price,
                }, owner: null);
        }
        #region
        /// <summary>
        /// The countdown slots read zero until the first tick writes them.
        /// </summary>
        private string _firstNum = "0";
        private string _secondNum = "0";
        private string _thirdNum = "0";
        private string _fourthNum = "0";

        /// <summary>
        /// Because the timer is static, one timer serves every instance of this class. An interval
        /// of 41 ms gives about 24 ticks a second, fast enough for the millisecond digits to move
        /// visibly.
        /// </summary>
        private static readonly DispatcherTimer _dispatcherTimer = new DispatcherTimer(DispatcherPriority.Render)
        {
            Interval = TimeSpan.FromMilliseconds(41),
        };
        #endregion


        public MicrosoftCloseRetainWindowModel()
        {
            // Each new instance adds its own handler to the shared timer, until Dispose removes it.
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

        /// <summary>
        /// Returns the single store product id this window offers.
        /// </summary>
        protected string[] GetGoodsIds()
        {
            return new string[]
            {
                "9NS75BLTHD0M",
            };
        }

        /// <summary>
        /// Sorting by descending price puts the most expensive product first, and that product
        /// becomes the selection. Any failure while fetching falls back to the base class's demo
        /// goods, and the loading flag is cleared on either path.
        /// </summary>
        protected override async Task LoadGoodsAsync()
        {
            IsGoodsLoading = true;
            try
            {
                var ids = GetGoodsIds();
                var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(ids);
                goods = goods.OrderByDescending(p => p.Price).ToArray();
                GoodsCollection.Clear();
                foreach (var item in goods)
                {
                    GoodsCollection.Add(item);
                }
                SelectedGoods = GoodsCollection.FirstOrDefault();
            }
            catch
            {
                ShowDemoGoods();
            }
            IsGoodsLoading = false;
        }

        #region 

        public string FirstNum
        {
            get => _firstNum;
            set => SetValue(ref _firstNum, value);
        }

        public string SecondNum
        {
            get => _secondNum;
            set => SetValue(ref _secondNum, value);
        }

        public string ThirdNum
        {
            get => _thirdNum;
            set => SetValue(ref _thirdNum, value);
        }

        public string FourthNum
        {
            get => _fourthNum;
            set => SetValue(ref _fourthNum, value);
        }

        #endregion

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            CalculateTime();
        }
        private void CalculateTime()
        {
            // Counts down to 23:59:59 of the current day. For example, at 22:30:15.250 the
            // remaining span is 1:29:43.750, so days is 0 and the slots read 01, 29, 43 and 750.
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
                // Folds whole days into the hour count so the first slot holds total hours, and
                // the fourth slot carries three-digit milliseconds.
                hours += days * 24;
                FirstNum = string.Format("{0:D2}", hours);
                SecondNum = string.Format("{0:D2}", minutes);
                ThirdNum = string.Format("{0:D2}", seconds);
                FourthNum = string.Format("{0:D3}", ms);
            }
            else
            {
                // With two or more days left, the slots shift to days, hours, minutes and seconds,
                // and milliseconds are dropped.
                FirstNum = string.Format("{0:D2}", days);
                SecondNum = string.Format("{0:D2}", hours);
                ThirdNum = string.Format("{0:D2}", minutes);
                FourthNum = string.Format("{0:D2}", seconds);
            }
        }

    }
}
