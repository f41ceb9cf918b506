/*
 * These tests check PayHelper's product, retention and shutdown ids for each PackageChannel. A
 * null channel leaves the setting unset and gives Official's ids. MicrosoftStore and YYB share
 * ids, and Qihu360 gets null for all three.
 */
using TorlaVex.AccountPay;
using Xunit;

namespace VoiceChanger.Tests
{
    public class PayHelperTests
    {
        [Theory]
        [InlineData("Qihu360", null, null, null)]
        [InlineData("Lenovo", "02793,02795,02796", "02794", "02798")]
        [InlineData("Official", "03167,03170,03171", "03168", "03169")]
        [InlineData(null, "03167,03170,03171", "03168", "03169")]
        [InlineData("MicrosoftStore", "0784,0785,0786", "0787", "02799")]
        [InlineData("YYB", "0784,0785,0786", "0787", "02799")]
        public void ProductIdsFollowTheConfiguredChannel(string channel, string productIds, string retainIds, string shutdownIds)
        {
            AppSettings.UseChannel(channel);

            // For the Qihu360 row, productIds?.Split gives null, so Assert.Equal expects null
            // arrays there.
            Assert.Equal(productIds?.Split(','), PayHelper.Instance.GetProductIds());
            Assert.Equal(retainIds?.Split(','), PayHelper.Instance.GetRetainProductIds());
            Assert.Equal(shutdownIds?.Split(','), PayHelper.Instance.GetShutdownProductIds());
        }
    }
}
