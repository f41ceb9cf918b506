/*
 * These tests run the goods view models against the payment service's StoreGoods. Each test starts
 * with the six goods added by the constructor, and Dispose clears them and the permanent-VIP flag
 * afterwards. The assembly runs tests one at a time because they share AppManager.Current and the
 * config file. The tests cover the VIP and retention lists with the demo fallback, whether the
 * Store VIP offer may open, a disposed Store retention model's countdown, and the shutdown offer's
 * pay types, channel flags and goods.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;
using Torlavex.Models.App;
using TorlaVex.AccountPay.ViewModel;
using Xunit;

namespace VoiceChanger.Tests
{
    /// <summary>
    /// The goods windows' view models, created and loaded as Payment.OpenCustomGoodsWindow does.
    /// </summary>
    public class GoodsWindowTests : IDisposable
    {
        /// <summary>
        /// These are Official's product, retain and shutdown ids plus Lenovo's shutdown id, as
        /// listed in PayHelperTests.
        /// </summary>
        private static readonly string[] StoreIds = { "03167", "03170", "03171", "03168", "03169", "02798" };

        public GoodsWindowTests()
        {
            decimal price = 10;
            foreach (var id in StoreIds)
            {
                AppManager.Current.Payment.StoreGoods.Add(new GoodsInfo { Id = id, Name = id, Price = price });
                // This spreads the prices out of id order: 10, 2, 15, 14, 7 and 4 for the six ids
                // in turn. The VIP list 03167, 03170, 03171 therefore sorts as 15, 10, 2.
                price = (price * 7) % 23 + 1;
            }
        }

        /// <summary>
        /// This runs after each test, so every test sees the same six goods and a user who is not
        /// permanent VIP.
        /// </summary>
        public void Dispose()
        {
            AppManager.Current.Payment.StoreGoods.Clear();
            AppManager.Current.Account.User.IsPermanentVip = false;
        }

        /// <summary>
        /// Awaits the load, then checks that IsGoodsLoading was reset whether real or demo goods
        /// were shown.
        /// </summary>
        private static async Task<GoodsWindowVm> LoadAsync(GoodsWindowVm viewModel)
        {
            await viewModel.LoadGoodsAsync();
            Assert.False(viewModel.IsGoodsLoading);
            return viewModel;
        }

        [Fact]
        public async Task VipAndRetainOffersListTheirGoodsHighestPriceFirstOrDemoGoods()
        {
            // Official selects the VIP ids 03167, 03170 and 03171 and the retain id 03168, all of
            // them in the store.
            AppSettings.UseChannel("Official");

            var vip = await LoadAsync(new VipProductWindowsModel());
            var prices = vip.GoodsCollection.Select(goods => goods.Price).ToArray();
            // The ids are compared after sorting, since the list itself is in price order.
            Assert.Equal(new[] { "03167", "03170", "03171" }, vip.GoodsCollection.Select(goods => goods.Id).OrderBy(id => id));
            Assert.Equal(prices.OrderByDescending(price => price), prices);
            Assert.Same(vip.GoodsCollection[0], vip.SelectedGoods);

            var retain = await LoadAsync(new VipProductRetainWindowsViewModel());
            Assert.Equal("03168", Assert.Single(retain.GoodsCollection).Id);

            // With the store empty the fetch fails, so the demo goods are shown with the first one
            // selected.
            AppManager.Current.Payment.StoreGoods.Clear();
            var demo = await LoadAsync(new VipProductWindowsModel());
            Assert.NotEmpty(demo.GoodsCollection);
            Assert.Same(demo.GoodsCollection[0], demo.SelectedGoods);
        }

        [Fact]
        public void StoreVipOfferDoesNotOpenForPermanentVip()
        {
            // A fresh user is not permanent VIP, so the Store offer may open; setting the flag
            // below blocks it.
            Assert.True(new MicrosoftVipViewModel().CanOpen);

            AppManager.Current.Account.User.IsPermanentVip = true;

            Assert.False(new MicrosoftVipViewModel().CanOpen);
        }

        [Fact]
        public void ClosedStoreRetentionOfferStopsCountingDown()
        {
            int closedUpdates = 0;
            int openUpdates = 0;
            // The countdown timer ticks on the thread that first creates the view model, so that
            // thread runs its dispatcher for a while.
            var thread = new Thread(() =>
            {
                var closed = new MicrosoftCloseRetainWindowModel();
                closed.PropertyChanged += (sender, e) => closedUpdates++;
                // Disposing before any tick must stop the countdown, so closedUpdates stays zero.
                closed.Dispose();
                var open = new MicrosoftCloseRetainWindowModel();
                open.PropertyChanged += (sender, e) => openUpdates++;

                // PushFrame runs this thread's dispatcher until the 300 ms timer clears Continue,
                // which gives the open model's countdown time to tick.
                var frame = new DispatcherFrame();
                var end = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(300) };
                end.Tick += (sender, e) => frame.Continue = false;
                end.Start();
                Dispatcher.PushFrame(frame);
            });
            thread.Start();
            thread.Join();

            // At least one countdown tick of the open model raised PropertyChanged, and none
            // reached the disposed model.
            Assert.True(openUpdates > 0);
            Assert.Equal(0, closedUpdates);
        }

        /// <summary>
        /// Lenovo sets both flags and gets 02798. Qihu360 sets only the Qihu flag and, having no
        /// shutdown ids, gets goods outside the store. Official sets neither flag and gets 03169.
        /// </summary>
        [Theory]
        [InlineData("Lenovo", true, true, "02798")]
        [InlineData("Qihu360", false, true, null)]
        [InlineData("Official", false, false, "03169")]
        public async Task ShutdownOfferTakesPayTypesChannelFlagsAndShutdownGoods(string channel, bool lenovo, bool qihu, string goodsId)
        {
            AppSettings.UseChannel(channel);

            var viewModel = new SoftwareShutdownRetentionWindowModel();
            await LoadAsync(viewModel);

            Assert.Equal(PayType.WxPay, viewModel.PayTypeWx.PayType);
            Assert.Equal(PayType.AliPay, viewModel.PayTypeAli.PayType);
            Assert.Equal(lenovo, viewModel.IsLenovoIntermodal);
            Assert.Equal(qihu, viewModel.IsQihuIntermodal);
            if (goodsId == null)
            {
                // Goods are still expected here, because the selection check below needs a first
                // item.
                Assert.DoesNotContain(viewModel.GoodsCollection, goods => StoreIds.Contains(goods.Id));
            }
            else
            {
                Assert.Equal(goodsId, Assert.Single(viewModel.GoodsCollection).Id);
            }
            Assert.Same(viewModel.GoodsCollection[0], viewModel.SelectedGoods);
        }
    }
}
