/*
 * A WPF dialog that loads gauge ranges, AFR selector choices and auto-record options from the
 * saved application settings into its controls, and writes them back when OK is pressed. The
 * constructor stores the owning MainWindow, then InitializeComponent and Init fill the controls.
 * OK checks the RPM max, copies the controls into Properties.Settings.Default, saves, and then
 * calls back into the main window to refresh auto-record, an optional rpm filter and the display.
 * The two AFR combo boxes pass their choice to OK through two int fields, not through their
 * SelectedIndex. The comboboxRpm setting decides whether the AFR rows are shown, both on opening
 * and on OK.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelreZa.ApplicationSetting
{
    /// <summary>
    /// Interaction logic for GaugeProperties.xaml
    /// </summary>
    public partial class GaugeProperties : Window
    {
        #region "FORM MAIN DECLERATION"

        /// <summary>
        /// Main window that gets the callbacks after saving; set once in the constructor.
        /// </summary>
        private MainWindow formmain;

        #endregion

        #region "VAR DECLERATION"

        /// <summary>
        /// Last AFR1 choice, 0 or 1, kept by comboboxafr1_SelectionChanged and saved by OK; any
        /// other index leaves the earlier value.
        /// </summary>
        private int combobox1;
        private int combobox2;

        #endregion

        #region "INITIALIZATION"

        /// <summary>
        /// Init must run after InitializeComponent because it writes to the controls that
        /// InitializeComponent creates.
        /// </summary>
        public GaugeProperties(MainWindow mainWindow)
        {
            formmain = mainWindow;
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            // Range settings are strings and go into the text boxes as stored, with no parsing on
            // load.
            rpmmintextbox.Text = Properties.Settings.Default.RpmMin;
            rpmmaxtextbox.Text = Properties.Settings.Default.RpmMax;

            speedmintextbox.Text = Properties.Settings.Default.SpeedMin;
            speedmaxtextbox.Text = Properties.Settings.Default.SpeedMax;

            afr1textboxmin.Text = Properties.Settings.Default.Afr1Min;
            afr1textboxmax.Text = Properties.Settings.Default.Afr1Max;

            afr2textboxmin.Text = Properties.Settings.Default.Afr2Min;
            afr2textboxmax.Text = Properties.Settings.Default.Afr2Max;

            // Auto-record: on/off, RPM (index 1) or speed (index 0), and its two limits.
            autorecordcheckbox.IsChecked = Properties.Settings.Default.isAutoRecord;
            comboboxspeedrpm.SelectedIndex = Properties.Settings.Default.Status_SpeedorRpm ? 1 : 0;
            lowerlimittextbox.Text = Properties.Settings.Default.DashboardLowerLimit;
            upperlimittextbox.Text = Properties.Settings.Default.DashBoardUpperLimit;

            // The AFR selector indexes come straight from the saved int settings.
            comboboxafr1.SelectedIndex = Properties.Settings.Default.comboboxAfr1;
            comboboxafr2.SelectedIndex = Properties.Settings.Default.comboboxAfr2;

            // comboboxRpm 0 hides the AFR text boxes, selectors and labels, and 1 shows them. Any
            // other value leaves them as the XAML set them. This dialog never changes comboboxRpm.
            if (Properties.Settings.Default.comboboxRpm == 0)
            {
                afr1textboxmin.Visibility = Visibility.Hidden;
                afr1textboxmax.Visibility = Visibility.Hidden;

                afr2textboxmin.Visibility = Visibility.Hidden;
                afr2textboxmax.Visibility = Visibility.Hidden;

                comboboxafr1.Visibility = Visibility.Hidden;
                comboboxafr2.Visibility = Visibility.Hidden;

                label5.Visibility = Visibility.Hidden;
                label6.Visibility = Visibility.Hidden;
                labe7.Visibility = Visibility.Hidden;
                label8.Visibility = Visibility.Hidden;
                label9.Visibility = Visibility.Hidden;
                label10.Visibility = Visibility.Hidden;
            }
            else if (Properties.Settings.Default.comboboxRpm == 1)
            {
                afr1textboxmin.Visibility = Visibility.Visible;
                afr1textboxmax.Visibility = Visibility.Visible;

                afr2textboxmin.Visibility = Visibility.Visible;
                afr2textboxmax.Visibility = Visibility.Visible;

                comboboxafr1.Visibility = Visibility.Visible;
                comboboxafr2.Visibility = Visibility.Visible;

                label5.Visibility = Visibility.Visible;
                label6.Visibility = Visibility.Visible;
                labe7.Visibility = Visibility.Visible;
                label8.Visibility = Visibility.Visible;
                label9.Visibility = Visibility.Visible;
                label10.Visibility = Visibility.Visible;
            }
        }

        #endregion

        #region "EVENTS"

        private void okbutton_Click(object sender, RoutedEventArgs e)
        {
            // An RPM max of 21 or more, or one that is not a number, shows the message, saves
            // nothing and leaves the dialog open; 20.5 passes and 21 is refused.
            if (!double.TryParse(rpmmaxtextbox.Text, out double rpmMax) || rpmMax >= 21)
            {
                MessageBox.Show("Wrong Value, Max Value 20");  
            }
            else
            {
                // Only the RPM max is checked; every other text box is saved as typed, even when
                // it is not a number.
                Properties.Settings.Default.RpmMax = rpmmaxtextbox.Text;
                Properties.Settings.Default.RpmMin = rpmmintextbox.Text;

                Properties.Settings.Default.SpeedMax = speedmaxtextbox.Text;
                Properties.Settings.Default.SpeedMin = speedmintextbox.Text;

                Properties.Settings.Default.Afr1Max = afr1textboxmax.Text;
                Properties.Settings.Default.Afr1Min = afr1textboxmin.Text;

                Properties.Settings.Default.Afr2Max = afr2textboxmax.Text;
                Properties.Settings.Default.Afr2Min = afr2textboxmin.Text;

                // Saves the fields kept by the selection handlers rather than reading the combo
                // boxes here.
                Properties.Settings.Default.comboboxAfr1 = combobox1;
                Properties.Settings.Default.comboboxAfr2 = combobox2;

                // IsChecked is a nullable bool, so comparing with true stores false for both
                // unchecked and indeterminate.
                Properties.Settings.Default.isAutoRecord = autorecordcheckbox.IsChecked == true;
                // Index 1 is stored as true and index 0 as false, the reverse of the mapping in
                // Init.
                Properties.Settings.Default.Status_SpeedorRpm = comboboxspeedrpm.SelectedIndex == 1;
                Properties.Settings.Default.DashboardLowerLimit = lowerlimittextbox.Text;
                Properties.Settings.Default.DashBoardUpperLimit = upperlimittextbox.Text;

                // Settings are saved before the main window callbacks below run.
                Properties.Settings.Default.Save();
                formmain.SetActiveAutoRecord();
                // The box's rpm filter is sent only when a number is typed in.
                if (int.TryParse(filterrpmtextbox.Text, out int filterRpm))
                {
                    formmain.SetFilterRpm(filterRpm);
                }

                // Same visibility rule as in Init, applied again just before the dialog closes.
                if (Properties.Settings.Default.comboboxRpm == 0)
                {
                    afr1textboxmin.Visibility = Visibility.Hidden;
                    afr1textboxmax.Visibility = Visibility.Hidden;

                    afr2textboxmin.Visibility = Visibility.Hidden;
                    afr2textboxmax.Visibility = Visibility.Hidden;

                    comboboxafr1.Visibility = Visibility.Hidden;
                    comboboxafr2.Visibility = Visibility.Hidden;

                    label5.Visibility = Visibility.Hidden;
                    label6.Visibility = Visibility.Hidden;
                    labe7.Visibility = Visibility.Hidden;
                    label8.Visibility = Visibility.Hidden;
                    label9.Visibility = Visibility.Hidden;
                    label10.Visibility = Visibility.Hidden;
                }
                else if (Properties.Settings.Default.comboboxRpm == 1)
                {
                    afr1textboxmin.Visibility = Visibility.Visible;
                    afr1textboxmax.Visibility = Visibility.Visible;

                    afr2textboxmin.Visibility = Visibility.Visible;
                    afr2textboxmax.Visibility = Visibility.Visible;

                    comboboxafr1.Visibility = Visibility.Visible;
                    comboboxafr2.Visibility = Visibility.Visible;

                    label5.Visibility = Visibility.Visible;
                    label6.Visibility = Visibility.Visible;
                    labe7.Visibility = Visibility.Visible;
                    label8.Visibility = Visibility.Visible;
                    label9.Visibility = Visibility.Visible;
                    label10.Visibility = Visibility.Visible;
                }

                // The display refresh on the main window runs only after this dialog has closed.
                Close();
                formmain.SetDisplay();
            }
        }

        /// <summary>
        /// Copies index 0 or 1 into combobox2. No selection (-1) or a higher index keeps the
        /// previous value.
        /// </summary>
        private void comboboxafr2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (comboboxafr2.SelectedIndex)
            {
                case 0:
                    combobox2 = 0;
                    break;
                case 1:
                    combobox2 = 1;                   
                    break;
            }
        }

        /// <summary>
        /// Same mapping as for AFR2: index 0 or 1 goes into combobox1, and any other index leaves
        /// it unchanged.
        /// </summary>
        private void comboboxafr1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (comboboxafr1.SelectedIndex)
            {
                case 0:
                    combobox1 = 0;
                    break;
                case 1:
                    combobox1 = 1;
                    break;
            }
        }

        #endregion
    }
}
