// Stand-in for the Torlavex framework's billing service, not the maker's code. It answers unpaid:
// no pay window makes the user VIP, and the store's goods list is empty unless a test fills it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Torlavex.AppBase.Pay;
using Torlavex.Models.App;

namespace Torlavex.AppBase
{
    public class Payment
    {
        internal List<GoodsInfo> StoreGoods { get; } = new List<GoodsInfo>();

        /// <summary>
        /// Creates the view model; unless it may not open, shows the window modally with it, after
        /// it has started loading its goods.
        /// </summary>
        public void OpenCustomGoodsWindow(Type windowType, Type viewModelType, Window owner, object windowSettings)
        {
            var viewModel = (GoodsWindowVm)Activator.CreateInstance(viewModelType);
            if (!viewModel.CanOpen)
                return;

            var window = (Window)Activator.CreateInstance(windowType);
            window.DataContext = viewModel;
            if (owner != null)
                window.Owner = owner;
            _ = viewModel.LoadGoodsAsync();
            window.ShowDialog();
        }

        public Task OpenPayWindowAsync(OrderInfo order, Window owner)
        {
            MessageBox.Show($"{order.PayType}: {order.GoodsId} ({order.Price})\n支付未完成。", "支付", MessageBoxButton.OK, MessageBoxImage.Information);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The store's goods with these ids; fails for null or for an id the store does not hold.
        /// </summary>
        public Task<GoodsInfo[]> GetGoodsByIdsAsync(string[] ids)
        {
            if (ids == null)
                throw new ArgumentNullException(nameof(ids));
            return Task.FromResult(ids.Select(id => StoreGoods.First(goods => goods.Id == id)).ToArray());
        }

        public PayTypeInfo[] GetAllPayTypes()
        {
            return new[]
            {
                new PayTypeInfo { PayType = PayType.WxPay, Name = "微信支付" },
                new PayTypeInfo { PayType = PayType.AliPay, Name = "支付宝支付" },
            };
        }
    }
}
