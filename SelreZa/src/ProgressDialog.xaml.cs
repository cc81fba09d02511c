using System.Windows;

namespace SelreZa
{
    /// <summary>
    /// A "please wait" window with a progress bar, shown while a longer job runs.
    /// </summary>
    public partial class ProgressDialog : Window
    {
        public ProgressDialog()
        {
            InitializeComponent();
        }

        public void SetIndeterminate(bool indeterminate)
        {
            progressbar.IsIndeterminate = indeterminate;
        }
    }
}
