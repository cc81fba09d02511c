using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace SelreZa
{
    /// <summary>
    /// The save dialog of a recorded run: a file name and a folder, which starts at the graph
    /// window's last folder. Save gives the path the run file is written to (LokasiSimpan) and
    /// plotted from (filename_); Cancel or closing leaves SaveData false.
    /// </summary>
    public partial class SaveWpfForm : Window
    {
        private const string FileExtension = ".dyno";

        public bool SaveData { get; private set; }
        public string LokasiSimpan { get; private set; }
        public string filename_ { get; private set; }

        public SaveWpfForm()
        {
            InitializeComponent();
            string folder = SelreZa.Properties.Settings.Default.Directory;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
            foldertextbox.Text = folder;
            nametextbox.Text = DateTime.Now.ToString("yyyyMMdd_HHmmss");
        }

        private void browsebutton_Click(object sender, RoutedEventArgs e)
        {
            OpenFolderDialog dialog = new OpenFolderDialog();
            dialog.InitialDirectory = foldertextbox.Text;
            if (dialog.ShowDialog(this) == true)
            {
                foldertextbox.Text = dialog.FolderName;
            }
        }

        private void savebutton_Click(object sender, RoutedEventArgs e)
        {
            string name = nametextbox.Text.Trim();
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !Directory.Exists(foldertextbox.Text))
            {
                MessageBox.Show("Wrong file name or folder");
                return;
            }
            LokasiSimpan = Path.Combine(foldertextbox.Text, name + FileExtension);
            filename_ = LokasiSimpan;
            SaveData = true;
            Close();
        }
    }
}
