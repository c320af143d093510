/*
 * Shows the entries of an archive file as read-only rows in a grid. Setting FilePath opens the
 * archive and fills the grid at once, so each assignment reads the file again.
 */
using System.Linq;
using System.Windows.Controls;
using SharpCompress.Archives;

namespace AnalyzeUI.Preview.Archive
{
    /// <summary>
    /// 列出压缩包中的条目
    /// </summary>
    public class ArchivePreviewer : UserControl
    {
        private readonly DataGrid grid = new DataGrid { IsReadOnly = true };
        private string filePath;

        public ArchivePreviewer() => this.Content = this.grid;

        public string FilePath
        {
            get => this.filePath;
            set
            {
                this.filePath = value;
                // The archive is disposed when the setter ends, so ToList first reads every entry
                // into a path, size and modified-time row. The grid makes one column per property.
                using var archive = ArchiveFactory.OpenArchive(value);
                this.grid.ItemsSource = archive.Entries
                    .Select(entry => new { Path = entry.Key, entry.Size, Modified = entry.LastModifiedTime })
                    .ToList();
            }
        }
    }
}
