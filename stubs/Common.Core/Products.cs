// Stand-in for the maker's shared library Common.Core, not its code: the products of Products.json
// and the more-products page's heading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common.Core
{
    /// <summary>
    /// One entry of Products.json.
    /// </summary>
    public class ProductModel
    {
        public Dictionary<string, ProductInformationModel> MultiLanguageDictionary { get; set; }

        public string ProductHyperLink { get; set; }

        /// <summary>
        /// The thumbnail's file, beside the program; none when empty.
        /// </summary>
        public string Thumb { get; set; }

        public BitmapSource ThumbBitmapSource => string.IsNullOrEmpty(Thumb)
            ? BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[4], 4)
            : new BitmapImage(new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Thumb)));
    }

    public class ProductInformationModel
    {
        public string DisplayName { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// A product as the more-products page shows it.
    /// </summary>
    public class Product
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public string StoreAddresss { get; set; }

        public ImageSource Image { get; set; }
    }

    public class TitleModel
    {
        public string Title { get; set; }
    }

    public static class ProductService
    {
        /// <summary>
        /// The more-products page's heading in this language (a two-letter code); English for a
        /// language it does not hold.
        /// </summary>
        public static TitleModel GetTitleModel(string language)
        {
            return new TitleModel { Title = language == "zh" ? "更多产品" : "More products" };
        }
    }
}
