/*
 * On the more-products page, back puts a new Main page into the locator's main content. A product
 * button opens the store address of the Product bound to that button.
 */
using Common.Core;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace VoiceChanger.View
{
    /// <summary>
    /// 更多产品
    /// </summary>
    public partial class More : UserControl
    {
        public More()
        {
            InitializeComponent();
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            App.Locator.Main.Content = new Main();
        }

        /// <summary>
        /// Opens the product's store address.
        /// </summary>
        private void Product_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(((Product)((Button)sender).DataContext).StoreAddresss);
        }
    }
}
