// Stand-in for HandyControl (not served here), not its code: the message boxes and the dialog
// interface that the program uses, on plain WPF.
using System;
using System.Windows;

namespace HandyControl.Controls
{
    public static class MessageBox
    {
        public static void Error(string messageBoxText)
        {
            System.Windows.MessageBox.Show(messageBoxText, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void Success(string messageBoxText)
        {
            System.Windows.MessageBox.Show(messageBoxText, string.Empty, MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}

namespace HandyControl.Tools.Extension
{
    /// <summary>
    /// A dialog's view model: its result, and the action that closes the dialog.
    /// </summary>
    public interface IDialogResultable<T>
    {
        T Result { get; set; }

        Action CloseAction { get; set; }
    }
}
