using System;
using System.Configuration;
using Torlavex.Models.App;

namespace TorlaVex.Config
{
    /// <summary>
    /// 渠道配置
    /// </summary>
    public static class AccountConfig
    {
        /// <summary>
        /// The App.config setting PackageChannel, a PublishPlatform name, as the file holds it now;
        /// Official when unset.
        /// </summary>
        public static PublishPlatform PackageChannel
        {
            get
            {
                var channel = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["PackageChannel"];
                return channel == null ? PublishPlatform.Official : (PublishPlatform)Enum.Parse(typeof(PublishPlatform), channel.Value);
            }
        }
    }
}
