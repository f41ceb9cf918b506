/*
 * Loads the VIP offer's goods: the ids come from the overridable GetGoodsIds, and the goods come
 * from the payment service. They are listed highest price first, with the first one selected. Any
 * failure in fetching or listing falls back to the base's demo goods.
 */
using System.Linq;
using System.Threading.Tasks;
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;

namespace TorlaVex.AccountPay.ViewModel
{
    /// <summary>
    /// VIP offer of every channel but the Store: the goods of PayHelper.GetProductIds, paid with
    /// the base's PayCommand.
    /// </summary>
    public class VipProductWindowsModel : GoodsWindowVm
    {
        /// <summary>
        /// 获取授权Id
        /// </summary>
        protected virtual string[] GetGoodsIds()
        {
            return PayHelper.Instance.GetProductIds();
        }

        protected override async Task LoadGoodsAsync()
        {
            IsGoodsLoading = true;
            try
            {
                var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(GetGoodsIds());
                // Sorting by price means the selection below lands on the dearest goods.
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
                // Any exception from the fetch or the listing replaces the list with the demo
                // goods.
                ShowDemoGoods();
            }
            // This line is reached on both paths, because the catch swallows every exception.
            IsGoodsLoading = false;
        }
    }
}
