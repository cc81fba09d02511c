/*
 * Every half second, a WinForms timer adds a red ellipse to MyCanvas at (10,10), each one 100
 * units wider and taller than the last. The constructor starts the timer, and closing the window
 * disposes it.
 */
using System.Diagnostics.Eventing.Reader;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using timer = System.Windows.Forms.Timer;

namespace SelreZa
{
    /// <summary>
    /// Логика взаимодействия для RatioWindow.xaml
    /// </summary>
    public partial class RatioWindow : Window
    {
        private timer _displayTimer;
        int X = 10;
        int Y = 10;
        int Width = 100;
        int Height = 100;
        public RatioWindow()
        {
            InitializeComponent();
            StartTimer();
        }

        private void StartTimer()
        {
            // The null check keeps a repeated call from creating a second timer.
            if (_displayTimer == null)
            {
                _displayTimer = new timer { Interval = 500 }; _displayTimer.Tick += NOnTick;
                _displayTimer.Start();
                // Closing the window disposes the timer, so it stops drawing onto the window.
                Closed += (s, e) => _displayTimer.Dispose();
            }

        }

        private void NOnTick(object sender, System.EventArgs eventArgs)
        {
            // Sizes grow before drawing, so the first tick draws 200 by 200, the second 300 by
            // 300.
            Width += 100;
            Height += 100;
            
                StartDrawing(X,Y, Width, Height);
        }

        private void StartDrawing(int x, int y, int widht, int height)
        {
            draw.circle(x, y, widht, height, MyCanvas);
            
        }
    }
}
