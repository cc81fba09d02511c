using System.Windows;
using System.Windows.Threading;

namespace SelreZa
{
    /// <summary>
    /// A message box kept above every other window: its owner is an invisible topmost window.
    /// It may be called from any thread; the box is shown on the application's UI thread.
    /// </summary>
    public static class MessageBoxHelper
    {
        public static MessageBoxResult ShowTopMost(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Dispatcher dispatcher = Application.Current.Dispatcher;
            if (!dispatcher.CheckAccess())
            {
                return dispatcher.Invoke(() => ShowTopMost(text, caption, button, icon));
            }
            Window owner = new Window
            {
                Topmost = true,
                ShowInTaskbar = false,
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
                Opacity = 0,
                Width = 1,
                Height = 1
            };
            owner.Show();
            try
            {
                return MessageBox.Show(owner, text, caption, button, icon);
            }
            finally
            {
                owner.Close();
            }
        }
    }
}
