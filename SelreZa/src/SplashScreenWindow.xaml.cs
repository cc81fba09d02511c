/*
 * Splash window showing an image and the assembly version, updated from other threads through its
 * own dispatcher.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;

namespace SelreZa
{
    public partial class SplashScreenWindow : Window, ISplashScreen
    {

        public SplashScreenWindow()
        {
            var ver = Assembly.GetExecutingAssembly().GetName().Version;

            InitializeComponent();
            image.Source = new BitmapImage(new System.Uri("pack://application:,,,/SelreZa;component/Image/SCREEN.png"));
            versionText.Text = string.Format("VERSION {0}.{1}.{2}", ver.Major, ver.Minor, ver.Build); 
        }

        #region ISplashScreen Members

        public void AddMessage(string message)
        {
            // Invoke runs the update on the window's thread and blocks the caller until it is
            // done.
            this.Dispatcher.Invoke(new Action(() =>
            {
                UpdateMessageTextBox.Text = message;
            }));
        }

        public void LoadComplete()
        {
            // Ends the dispatcher loop that the window's thread runs.
            this.Dispatcher.InvokeShutdown();
        }

        #endregion
    }
}
