// Stand-in for the Torlavex framework's billing records, not the maker's code.
using Torlavex.Models.App;

namespace Torlavex.AppBase.Pay
{
    public class GoodsInfo
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }
    }

    public class OrderInfo
    {
        public PayType PayType { get; set; }

        public string GoodsId { get; set; }

        public decimal Price { get; set; }
    }

    public class PayTypeInfo
    {
        public PayType PayType { get; set; }

        public string Name { get; set; }
    }
}
