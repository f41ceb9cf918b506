// Stand-in for the Torlavex framework's models, not the maker's code.
namespace Torlavex.Models.App
{
    public enum PublishPlatform
    {
        Official,
        Qihu360,
        Lenovo,
        MicrosoftStore,
        YYB,
    }

    public enum PayType
    {
        Microsoft,
        WxPay,
        AliPay,
    }
}
