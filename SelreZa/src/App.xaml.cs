using System;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;

namespace SelreZa
{
    public partial class App : Application
    {
        // Declare P/Invoke signatures for kernel32.dll functions used here
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetProcessAffinityMask(IntPtr hProcess, IntPtr dwProcessAffinityMask);

        private ISplashScreen splashScreen;
        protected override void OnStartup(StartupEventArgs e)
        {
            // Subscribe to the AppDomain.UnhandledException event
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            ShowSplashScreen();
            try
            {
                base.OnStartup(e);

                // Create and show the main application window
                MainWindow = new MainWindow();
                // Settings errors thrown while the main window is built or shown end up in the
                // catch below.
                MainWindow.Show();
            }
            catch (ConfigurationErrorsException exception)
            {
                MessageBox.Show("An error occurred while loading application settings. The application will close and run with default settings after new start. PLEASE START AGAIN", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);

                // An empty name means no file is deleted and no shutdown is requested here.
                string filename = GetFileNameFromException(exception);

                if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
                {
                    // Delete the corrupt settings file to start fresh
                    try
                    {
                        File.Delete(filename);
                    }
                    catch (Exception)
                    {
                    }
                    // Deleted or not, the application closes, as the message says, rather than
                    // linger with no window.
                    App.Current.Dispatcher.InvokeShutdown();
                }
            }
            finally
            {
                // The main window is up (or failed to come up): the splash screen goes.
                splashScreen.LoadComplete();
            }
        }

        /// <summary>
        /// Shows the splash screen on a thread of its own, whose dispatcher runs until
        /// LoadComplete shuts it down, and returns once it is shown.
        /// </summary>
        private void ShowSplashScreen()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread splashThread = new Thread(() =>
            {
                SplashScreenWindow splashScreenWindow = new SplashScreenWindow();
                splashScreen = splashScreenWindow;
                splashScreenWindow.Show();
                shown.Set();
                System.Windows.Threading.Dispatcher.Run();
            });
            splashThread.SetApartmentState(ApartmentState.STA);
            splashThread.IsBackground = true;
            splashThread.Start();
            shown.WaitOne();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var exception = e.ExceptionObject as Exception;
            // This only shows a message, so the process still ends when the runtime reports the
            // exception as terminating.
            HandleException(exception);
        }

        private void HandleException(Exception ex)
        {
            MessageBox.Show("An unexpected error occurred: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);      
        }

        private static string GetFileNameFromException(ConfigurationErrorsException ex)
        {
            string filename = "";

            // The outer exception's file wins, and the inner one is checked only when the outer
            // names none, one level deep.
            if (!string.IsNullOrEmpty(ex.Filename))
            {
                filename = ex.Filename;
            }
            else
            {
                if (ex.InnerException is ConfigurationErrorsException innerException && !string.IsNullOrEmpty(innerException.Filename))
                {
                    filename = innerException.Filename;
                }
            }

            return filename;
        }
    }
}
