using System.Configuration;
using Torlavex.AppBase;
using TorlaVex.Config;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VoiceChanger.Tests
{
    /// <summary>
    /// Sets the App.config settings that the program reads, in this test assembly's config file.
    /// </summary>
    internal static class AppSettings
    {
        public static void Set(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(key);
            if (value != null)
            {
                config.AppSettings.Settings.Add(key, value);
            }
            config.Save();
        }

        /// <summary>
        /// Sets PackageChannel (null leaves it unset), then the channel as App.OnStartup does.
        /// </summary>
        public static void UseChannel(string channel)
        {
            Set("PackageChannel", channel);
            AppManager.Current.AppInfo.Platform = AccountConfig.PackageChannel;
        }
    }
}
