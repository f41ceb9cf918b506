/*
 * Backs the Microsoft Store VIP window: it loads three store products, orders the chosen one
 * through a Microsoft pay command, and refuses to open for a permanent VIP user. LoadGoodsAsync
 * fetches the ids from GetGoodsIds, sorts the goods by descending price and selects the first,
 * which MicrosoftPay uses to build the order.
 */
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;
using Torlavex.Models.App;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace TorlaVex.AccountPay.ViewModel
{
    public class MicrosoftVipViewModel : GoodsWindowVm
    {
        /// <summary>
        ///  微软支付
        /// </summary>
        public System.Windows.Input.ICommand MicrosoftPayCommand => EnsureCommand(MicrosoftPay);

        /// <summary>
        /// Opens the pay window for the current selection without awaiting it, so the command
        /// returns before that window completes.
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

        public MicrosoftVipViewModel()
        {
        }

        //此界面名称
        public override string WindowName => "微软VIP界面";

        //如果是终身VIP会员，此界面不显示
        public override bool CanOpen => AppManager.Current.Account.User.IsPermanentVip == false;

        protected string[] GetGoodsIds()
        {
            return new string[]
            {
                "9P23KTXVZ5L9",//终身
                "9P7JM757DNDK",//月会员
                "9PKTM5LM18PP",//年会员
            };
        }

        /// <summary>
        /// Whichever of the three products has the highest price ends up first and is selected by
        /// default. A failed fetch shows demo goods instead, and IsGoodsLoading is reset on either
        /// path.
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
    }

}
