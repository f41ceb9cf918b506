namespace TorlaVex.AccountPay.ViewModel
{
    /// <summary>
    /// Retention offer of every channel but the Store: the VIP offer with the retain ids.
    /// </summary>
    public class VipProductRetainWindowsViewModel : VipProductWindowsModel
    {
        /// <summary>
        /// 获取挽留授权Id
        /// </summary>
        protected override string[] GetGoodsIds()
        {
            return PayHelper.Instance.GetRetainProductIds();
        }
    }
}
