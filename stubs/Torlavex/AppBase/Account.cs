// Stand-in for the Torlavex framework's sign-in service, not the maker's code: signed out at start
// with a guest who is not VIP; LoginAsync signs in a local user who is not VIP.
using System;
using System.Threading.Tasks;

namespace Torlavex.AppBase
{
    public class Account
    {
        public event EventHandler UserChanged;

        public event EventHandler LoginStateChanged;

        public bool IsLogin { get; private set; }

        public User User { get; private set; } = new User { Id = string.Empty };

        public Task LoginAsync()
        {
            User = new User { Id = Environment.UserName };
            IsLogin = true;
            LoginStateChanged?.Invoke(this, EventArgs.Empty);
            UserChanged?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Only a test's own call makes a user VIP.
    /// </summary>
    public class User
    {
        public string Id { get; internal set; }

        public bool IsVip { get; internal set; }

        public bool IsPermanentVip { get; internal set; }
    }
}
