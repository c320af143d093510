/*
 * Shows basic facts about any file. OnPreviewAsync fills the bound properties with the shell icon
 * and the file name. Only when the path exists as a file does it also read the last access time
 * and length through FileInfo.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using AnalyzeUI.Common.Models;
using AnalyzeUI.Preview.Binder;
using AnalyzeUI.Preview.Helpers;
using LUE.IO;

namespace AnalyzeUI.Preview.Previews
{
    public class PreviewFile_Model : PreviewViewModel
    {
        private BitmapImage? icon;
        private string       name = string.Empty;
        private DateTime?    time;
        private double       size;
        private string       sizeStr = string.Empty;

        public BitmapImage? Icon
        {
            get => this.icon;
            set => this.SetValue(ref this.icon, value);
        }

        public new string Name
        {
            get => this.name;
            set => this.SetValue(ref this.name, value);
        }

        public DateTime? Time
        {
            get => this.time;
            set => this.SetValue(ref this.time, value);
        }

        public double Size
        {
            get => this.size;
            set => this.SetValue(ref this.size, value);
        }

        public string SizeStr
        {
            get => this.sizeStr;
            set => this.SetValue(ref this.sizeStr, value);
        }

        public override Task OnPreviewAsync(PreviewData newData)
        {
            // Icon and name are set before the existence check, so a missing or remote path still
            // shows them.
            this.Icon = FileIconHelper.GetIcon(newData.FilePath, IconOptions.IconOnly, 256);
            this.Name = PathExtensions.GetFileName(newData.FilePath);
            // On a missing file the method returns early, and Time, Size and SizeStr are left as
            // they were.
            if (!FileExtensions.FileExists(newData.FilePath))
            {
                return Task.CompletedTask;
            }

            var info = new System.IO.FileInfo(newData.FilePath);
            // Time shows LastAccessTime, not the last write time.
            this.Time    = info.LastAccessTime;
            this.Size    = info.Length;
            this.SizeStr = FileExtensions.FileSize2String(this.Size, 1024d);

            return Task.CompletedTask;
        }
    }
}
