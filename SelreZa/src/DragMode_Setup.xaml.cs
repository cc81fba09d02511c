/*
 * A WPF dialog that loads drag-mode settings from the application's saved user settings into two
 * radio buttons and five text boxes, and writes them back when OK is pressed. The radio handlers
 * record the on/off choice in two fields and show or hide the inputs. OK copies those fields and
 * the text box contents into the settings, saves them and closes the window.
 */
using System.Windows;
using System.Windows.Controls;


namespace SelreZa
{
    /// <summary>
    /// Interaction logic for DragMode_Setup.xaml
    /// </summary>
    public partial class DragMode_Setup : Window
    {
        /// <summary>
        /// Holds 0 for off or 1 for on, as set by the radio handlers, and is stored as StatusDrag
        /// on OK. It stays 0 if neither handler ever runs.
        /// </summary>
        int statusDrag_r;
        /// <summary>
        /// The bool form of the same choice, stored as ActiveDrag.
        /// </summary>
        bool activestatus;
        public DragMode_Setup()
        {
            InitializeComponent();
            int setting = SelreZa.Properties.Settings.Default.StatusDrag;
            // For a stored value other than 0 or 1, neither radio button is checked.
            if (setting == 0) radioOff.IsChecked = true;
            if (setting == 1) radioOn.IsChecked = true;
            // The text boxes are filled even when they will be hidden, so their stored values are
            // written back unchanged on OK while drag mode is off.
            lengthtextbox2.Text = SelreZa.Properties.Settings.Default.Length_Target;
            tiretextbox.Text = SelreZa.Properties.Settings.Default.SizeBan1;
            tiretextbox2.Text = SelreZa.Properties.Settings.Default.SizeBan2;
            diametertextbox.Text = SelreZa.Properties.Settings.Default.Diametervelg;
            weighttextbox2.Text = SelreZa.Properties.Settings.Default.weightorang;
        }

        private void okbutton_Click(object sender, RoutedEventArgs e)
        {
            // Text is saved as typed, with no parsing or checks.
            SelreZa.Properties.Settings.Default.Length_Target = lengthtextbox2.Text;
            SelreZa.Properties.Settings.Default.ActiveDrag = activestatus;
            SelreZa.Properties.Settings.Default.StatusDrag = statusDrag_r;
            SelreZa.Properties.Settings.Default.Diametervelg = diametertextbox.Text;
            SelreZa.Properties.Settings.Default.SizeBan1 = tiretextbox.Text;
            SelreZa.Properties.Settings.Default.SizeBan2 = tiretextbox2.Text;
            SelreZa.Properties.Settings.Default.weightorang = weighttextbox2.Text;
            // Without Save, the changes would last only for the current run.
            SelreZa.Properties.Settings.Default.Save();
            Close();
        }

        private void radioOff_Checked(object sender, RoutedEventArgs e)
        {
            activestatus = false;
            statusDrag_r = 0;
            // Off hides every label and input, but leaves their text in place.
            label2.Visibility = Visibility.Hidden;
            label3.Visibility = Visibility.Hidden;
            label4.Visibility = Visibility.Hidden;
            label5.Visibility = Visibility.Hidden;
            label6.Visibility = Visibility.Hidden;
            lengthtextbox2.Visibility = Visibility.Hidden;
            tiretextbox.Visibility = Visibility.Hidden;
            tiretextbox2.Visibility = Visibility.Hidden;
            diametertextbox.Visibility = Visibility.Hidden;
            weighttextbox2.Visibility = Visibility.Hidden;

        }

        private void radioOn_Checked(object sender, RoutedEventArgs e)
        {
            activestatus = true;
            statusDrag_r = 1;
            label2.Visibility = Visibility.Visible;
            label3.Visibility = Visibility.Visible;
            label4.Visibility = Visibility.Visible;
            label5.Visibility = Visibility.Visible;
            label6.Visibility = Visibility.Visible;
            lengthtextbox2.Visibility = Visibility.Visible;
            tiretextbox.Visibility = Visibility.Visible;
            tiretextbox2.Visibility = Visibility.Visible;
            diametertextbox.Visibility = Visibility.Visible;
            weighttextbox2.Visibility = Visibility.Visible;
        }
    }
}
