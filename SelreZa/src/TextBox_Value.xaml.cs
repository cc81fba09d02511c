using System.Windows;

namespace SelreZa
{
    /// <summary>
    /// Asks for the chart title. OK keeps it in Title and sets SaveDataTitle.
    /// </summary>
    public partial class TextBox_Value : Window
    {
        public static new string Title;
        public bool SaveDataTitle;

        public TextBox_Value()
        {
            InitializeComponent();
            titletextbox.Text = Title;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Title = titletextbox.Text;
            SaveDataTitle = true;
            Close();
        }
    }
}
