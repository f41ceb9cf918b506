/*
 * Acts as the main window's view model: Content holds the page currently shown, starting with the
 * home page, and other views swap it by assigning a new element. Login mirrors the account's state
 * through an event subscription made in the constructor. Commands open a modal complaint dialog
 * and the developer window. OtherProducts is filled lazily on first read from Products.json beside
 * the executable, choosing each product's text for the current UI language and falling back to
 * en-US.
 */
using Common.Core;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Torlavex.AppBase;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using VoiceChanger.View;

namespace VoiceChanger.ViewModel
{
    public class MainViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        public MainViewModel()
        {
            // The home page is the initial content; for example, VoiceMain's back button replaces
            // it with a fresh Main.
            Content = new Main();
            // For this one package channel the custom-service entry is hidden; otherwise it keeps
            // its Visible default.
            if (TorlaVex.Config.AccountConfig.PackageChannel == Torlavex.Models.App.PublishPlatform.Lenovo)
            {
                CustomServiceVisibility = System.Windows.Visibility.Collapsed;
            }
            AppManager.Current.Account.LoginStateChanged += Account_LoginStateChanged;
        }

      
        private void Account_LoginStateChanged(object sender, EventArgs e)
        {
            // Reads IsLogin at event time instead of using the event arguments, so the binding
            // reflects the account's current state.
            Login = AppManager.Current.Account.IsLogin;
        }

        bool login = false;
        /// <summary>
        /// 是否已登录
        /// </summary>
        public bool Login
        {
            get { return login; }
            set { login = value; RaisePropertyChanged("Login"); }
        }


        string version = Assembly.GetEntryAssembly().GetName().Version.ToString();
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version
        {
            get { return version; }
            set { version = value; RaisePropertyChanged("Version"); }
        }


        private RelayCommand _loginCommand;
        public RelayCommand LoginCommand
        {
            get
            {
                // Created on first read and cached, so bindings get the same instance each time
                // unless the setter replaces it.
                if (_loginCommand == null)
                    _loginCommand = new RelayCommand(() => LoginMethod());
                return _loginCommand;
            }
            set
            {
                _loginCommand = value;
            }
        }
        private RelayCommand _complainCommand;
        public RelayCommand ComplainCommand
        {
            get
            {
                if (_complainCommand == null)
                    _complainCommand = new RelayCommand(() => Complain());
                return _complainCommand;
            }
            set
            {
                _complainCommand = value;
            }
        }

        private System.Windows.Visibility customServiceVisibility = System.Windows.Visibility.Visible;

        public System.Windows.Visibility CustomServiceVisibility
        {
            get { return customServiceVisibility; }
            set
            {
                customServiceVisibility = value;
                RaisePropertyChanged("CustomServiceVisibility");
            }
        }

        /// <summary>
        /// Expression-bodied, so every read of this property builds a new RelayCommand.
        /// </summary>
        public ICommand OpenDevWindowCommand => new RelayCommand(() =>
        {
            AppManager.Current.OpenDevWindow();
        });
        public void LoginMethod()
        {

        }


        private System.Windows.UIElement content;

        public System.Windows.UIElement Content
        {
            get { return content; }
            set
            {

                // Set raises PropertyChanged only when the element actually changes; broadcast is
                // false, so no Messenger message is sent.
                base.Set<System.Windows.UIElement>(ref content, value, false, "Content");
            }
        }

        void Complain()
        {
            // Owned by the main window and centred on it, and hidden from the taskbar. ShowDialog
            // blocks until the dialog closes.
            ComplainWindows complainWindows = new ComplainWindows();
            complainWindows.Owner = System.Windows.Application.Current.MainWindow;
            complainWindows.ShowInTaskbar = false;
           complainWindows.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
         
            complainWindows.ShowDialog();

        }

        private ObservableCollection<Product> otherProducts;

        public ObservableCollection<Product> OtherProducts
        {
            get
            {
                // On the first read this loads and assigns through the setter, so later reads
                // return the cached collection. A missing or malformed Products.json throws out of
                // this getter.
                if (otherProducts == null)
                    InitLoadOtherProducts();
                return otherProducts;
            }
            set
            {
                base.Set<ObservableCollection<Product>>(ref otherProducts, value, false, "OtherProducts");
            }
        }



        public void InitLoadOtherProducts()
        {
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Products.json");
            var txt = File.ReadAllText(filePath);
            var data = JsonConvert.DeserializeObject<List<ProductModel>>(txt);

            var Language = LanguageHelper.GetLanguage(LanguageHelper.Getlanguage);

            // The title model is chosen from the raw language value before it is mapped to a full
            // culture code.
            TitleModel = ProductService.GetTitleModel(Language);

            List<string> languages = new List<string>()
            {
                     "zh-CN",
                     "ja-JP",
                     "ko-KR",
                     "ru-RU",
                     "fr-FR",
                     "de-DE",
                     "th-TH",
                     "vi-VN",
                     "es-ES",
                     "pt-PT",
                     "en-US"
            };
            // Expands a language prefix to the first listed culture that starts with it, e.g. "ja"
            // becomes "ja-JP".
            Language = languages.Find(item => item.StartsWith(Language));


            List<Product> productsView = new List<Product>();
            foreach (var item in data)
            {
                ProductInformationModel productInfo = null;
                // A product without an entry for the chosen culture uses its en-US entry, which
                // must exist or the indexer throws.
                if (item.MultiLanguageDictionary.Keys.Contains(Language))
                {
                    productInfo = item.MultiLanguageDictionary[Language];
                }
                else
                    productInfo = item.MultiLanguageDictionary["en-US"];

                productsView.Add(new Product()
                {
                    Title = productInfo.DisplayName,
                    Description = productInfo.Description,
                    StoreAddresss = item.ProductHyperLink,
                    Image = item.ThumbBitmapSource
                });
            }
            // Assigning through the property raises change notification, so bound lists refresh to
            // the new collection.
            OtherProducts = new ObservableCollection<Product>(productsView);

        }
        private TitleModel titleModel;

        public TitleModel TitleModel
        {
            get { return titleModel; }
            set { base.Set<TitleModel>(ref this.titleModel, value, false, "TitleModel"); }
        }
    }
}
