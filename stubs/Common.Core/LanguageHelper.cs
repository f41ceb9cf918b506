// Stand-in for the maker's shared library Common.Core, not its code: languages and string resources.
using System.Globalization;
using System.Windows;

namespace Common.Core
{
    public static class LanguageHelper
    {
        /// <summary>
        /// The current UI culture's name, such as "ja-JP".
        /// </summary>
        public static string Getlanguage => CultureInfo.CurrentUICulture.Name;

        /// <summary>
        /// The two-letter code of a culture name: "ja-JP" gives "ja".
        /// </summary>
        public static string GetLanguage(string name)
        {
            return name.Split('-')[0];
        }

        /// <summary>
        /// The string resource of this key in the running application.
        /// </summary>
        public static string GetValue(string key)
        {
            return Application.Current.TryFindResource(key) as string;
        }
    }
}
