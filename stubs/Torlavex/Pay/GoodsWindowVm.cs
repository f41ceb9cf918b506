// Stand-in for the Torlavex framework's goods window view model, not the maker's code: goods, the
// selection, change notification, cached commands and one pay command for the selected goods.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Torlavex.Models.App;

namespace Torlavex.AppBase.Pay
{
    public class GoodsWindowVm : INotifyPropertyChanged
    {
        private readonly Dictionary<string, ICommand> commands = new Dictionary<string, ICommand>();
        private bool isGoodsLoading;
        private GoodsInfo selectedGoods;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual string WindowName => GetType().Name;

        public virtual bool CanOpen => true;

        public bool IsGoodsLoading
        {
            get => isGoodsLoading;
            set => SetValue(ref isGoodsLoading, value);
        }

        public ObservableCollection<GoodsInfo> GoodsCollection { get; } = new ObservableCollection<GoodsInfo>();

        public GoodsInfo SelectedGoods
        {
            get => selectedGoods;
            set => SetValue(ref selectedGoods, value);
        }

        /// <summary>
        /// Orders SelectedGoods with the PayType given as the command parameter.
        /// </summary>
        public ICommand PayCommand => EnsureCommand<PayType>(payType =>
            AppManager.Current.Payment.OpenPayWindowAsync(
                new OrderInfo
                {
                    PayType = payType,
                    GoodsId = SelectedGoods.Id,
                    Price = SelectedGoods.Price,
                }, owner: null));

        protected internal virtual Task LoadGoodsAsync()
        {
            return Task.CompletedTask;
        }

        protected ICommand EnsureCommand(Action execute, [CallerMemberName] string name = null)
        {
            return EnsureCommand<object>(parameter => execute(), name);
        }

        protected ICommand EnsureCommand<T>(Action<T> execute, [CallerMemberName] string name = null)
        {
            if (!commands.TryGetValue(name, out var command))
            {
                command = new Command(parameter => execute((T)parameter));
                commands[name] = command;
            }
            return command;
        }

        protected void SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void ShowDemoGoods()
        {
            GoodsCollection.Clear();
            GoodsCollection.Add(new GoodsInfo { Id = "demo-permanent", Name = "终身会员（演示）", Price = 198 });
            GoodsCollection.Add(new GoodsInfo { Id = "demo-year", Name = "年会员（演示）", Price = 98 });
            GoodsCollection.Add(new GoodsInfo { Id = "demo-month", Name = "月会员（演示）", Price = 29 });
            SelectedGoods = GoodsCollection[0];
        }

        private class Command : ICommand
        {
            private readonly Action<object> execute;

            public Command(Action<object> execute)
            {
                this.execute = execute;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => execute(parameter);
        }
    }
}
