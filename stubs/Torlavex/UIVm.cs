// Stand-in for the Torlavex framework's UI helpers, not the maker's code.
using System.ComponentModel;

namespace Torlavex.UI.Mvvm
{
    public static class UIVm
    {
        /// <summary>
        /// True while a designer hosts the code.
        /// </summary>
        public static bool IsInDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;
    }
}
