using System.Windows;

namespace SelreZa.ApplicationSetting
{
    /// <summary>
    /// The EV settings: the motor's pole count, with which ProcessDataMainEv turns the box's
    /// electrical frequency into rpm.
    /// </summary>
    public partial class EvProperties : Window
    {
        public EvProperties(MainWindow mainWindow)
        {
            InitializeComponent();
            Owner = mainWindow;
            polecounttextbox.Text = Properties.Settings.Default.EvPoleCount.ToString();
        }

        private void okbutton_Click(object sender, RoutedEventArgs e)
        {
            // The rpm is divided by half the pole count, so fewer than 2 poles is refused and the
            // dialog stays open.
            if (int.TryParse(polecounttextbox.Text, out int polecount) && polecount >= 2)
            {
                Properties.Settings.Default.EvPoleCount = polecount;
                Properties.Settings.Default.Save();
                Close();
            }
            else
            {
                MessageBox.Show("Wrong Value, Min Value 2");
            }
        }
    }
}
