using System.Windows;

namespace SelreZa
{
    /// <summary>
    /// Asks for the three header lines of the printout. OK keeps them in Name, ADDRESS and
    /// PHONENUMBER and sets SavePrintSetup.
    /// </summary>
    public partial class PrintDetailString : Window
    {
        public static new string Name;
        public static string ADDRESS;
        public static string PHONENUMBER;
        public bool SavePrintSetup;

        public PrintDetailString()
        {
            InitializeComponent();
            nametextbox.Text = Name;
            addresstextbox.Text = ADDRESS;
            phonetextbox.Text = PHONENUMBER;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Name = nametextbox.Text;
            ADDRESS = addresstextbox.Text;
            PHONENUMBER = phonetextbox.Text;
            SavePrintSetup = true;
            Close();
        }
    }
}
