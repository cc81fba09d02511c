/*
 * Shows a lazily loaded folder tree in a WPF TreeView. Fill puts the open folder, expanded, above
 * the logical drives, and each folder lists its subfolders and then its run files only when first
 * expanded. Every item's Tag holds its full path, which the selection handler uses to raise
 * FileSelected for files only.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TreeViewFileExplorer
{
    /// <summary>
    /// A tree of folders and run files: the open folder, expanded, above the drives. Picking a run
    /// file raises FileSelected.
    /// </summary>
    public class FileBrowser
    {
        /// <summary>
        /// Compared with a lowercased extension, so .CSV and .Dyno match too.
        /// </summary>
        private static readonly string[] RunFileExtensions = { ".dyno", ".csv" };
        private string openFolderPath;

        public FileBrowser()
        {
            TreeView.SelectedItemChanged += (s, e) =>
            {
                string path = (e.NewValue as TreeViewItem)?.Tag as string;
                // Placeholder items are plain strings, so their path is null, and folders carry
                // directory paths; File.Exists is false for both, so only files are reported.
                if (File.Exists(path)) FileSelected?.Invoke(this, path);
            };
            Fill();
        }

        public event EventHandler<string> FileSelected;

        public TreeView TreeView { get; } = new TreeView();

        /// <summary>
        /// The folder shown open; given a file, its folder.
        /// </summary>
        public string OpenFolderPath
        {
            get { return openFolderPath; }
            set
            {
                // A file path opens its folder; the tree is rebuilt on every set.
                openFolderPath = File.Exists(value) ? Path.GetDirectoryName(value) : value;
                Fill();
            }
        }

        private void Fill()
        {
            TreeView.Items.Clear();
            if (Directory.Exists(openFolderPath))
            {
                TreeViewItem folder = NewItem(openFolderPath, openFolderPath);
                TreeView.Items.Add(folder);
                // Expanding after the item is added raises Expanded, which loads the folder's
                // content.
                folder.IsExpanded = true;
            }
            foreach (string drive in Directory.GetLogicalDrives())
            {
                TreeView.Items.Add(NewItem(drive, drive));
            }
        }

        private TreeViewItem NewItem(string path, string header)
        {
            TreeViewItem item = new TreeViewItem { Header = header, Tag = path };
            if (Directory.Exists(path))
            {
                // A folder gets its content when it is first expanded.
                item.Items.Add("");
                // The placeholder gives the item an expander until Folder_Expanded swaps it for
                // the real entries.
                item.Expanded += Folder_Expanded;
            }
            return item;
        }

        private void Folder_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)sender;
            // Expanded bubbles up from child items, so only the item's own event counts, and only
            // while it still holds the single placeholder, so a folder is read once.
            if (e.OriginalSource != item || !(item.Items.Count == 1 && item.Items[0] is string)) return;
            item.Items.Clear();
            string path = (string)item.Tag;
            try
            {
                // Subfolders come first, then the run files, each as an item that loads its own
                // content later.
                foreach (string folder in Directory.GetDirectories(path))
                {
                    item.Items.Add(NewItem(folder, Path.GetFileName(folder)));
                }
                foreach (string file in Directory.GetFiles(path).Where(f => RunFileExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())))
                {
                    item.Items.Add(NewItem(file, Path.GetFileName(file)));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // A folder that cannot be read stays empty.
            }
        }
    }
}
