/*
 * Previews an image and lets the user save it. OnPreviewAsync first asks the file-operate service
 * for EXIF data on the source path. It then has the service convert the source into the target
 * path and loads the bitmap from that target, so the picture shown comes from the converted copy.
 * The source path is kept in a field, and the save command later copies or downloads that
 * original, not the converted file, to a place chosen in a save dialog.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using AnalyzeUI.Common.Interfaces;
using AnalyzeUI.Common.Models;
using AnalyzeUI.Localization;
using AnalyzeUI.Preview.Binder;
using AnalyzeUI.Proto.Messages;
using LUE.Binder;
using LUE.FileDialogs;
using LUE.IO;
using LUE.Localization;
using LUE.Logging;

namespace AnalyzeUI.Preview.Previews
{
    public class PreviewImage_Model : PreviewViewModel
    {
        private readonly IFileOperateService fileOperateService;
        private          BitmapImage?        image;
        private          ImageExifResponse?  exif;
        /// <summary>
        /// Set by OnPreviewAsync; it stays null until a preview has run, and while null the save
        /// command does nothing.
        /// </summary>
        private          string?             filePath;

        public PreviewImage_Model(IFileOperateService fileOperateService)
        {
            this.fileOperateService = fileOperateService;
        }

        public BitmapImage? Image
        {
            get => this.image;
            set => this.SetValue(ref this.image, value);
        }

        public ImageExifResponse? Exif
        {
            get => this.exif;
            set => this.SetValue(ref this.exif, value);
        }

        public override async Task OnPreviewAsync(PreviewData newData)
        {
            this.filePath = newData.FilePath;
            this.Exif = await this.fileOperateService.GetImageExifAsync(this.filePath).ConfigureAwait(false);
            await this.fileOperateService.ConvertImageAsync(newData.FilePath, newData.TargetPath).ConfigureAwait(false);
            // If the conversion produced no file, LoadBitmapImage returns null and Image is
            // cleared.
            this.Image = LoadBitmapImage(newData.TargetPath);
        }

        private static BitmapImage? LoadBitmapImage(string imagePath)
        {
            if (!FileExtensions.FileExists(imagePath))
            {
                return null;
            }

            // The path must be absolute, because this Uri constructor throws on a relative path.
            var imageUrl    = new Uri(imagePath, UriKind.Absolute);
            var imageSource = new BitmapImage();
            imageSource.BeginInit();
            imageSource.UriSource     = imageUrl;
            imageSource.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;

            // OnLoad decodes the whole file during EndInit, so the bitmap does not keep the target
            // file open afterwards.
            imageSource.CacheOption = BitmapCacheOption.OnLoad;
            imageSource.EndInit();
            // Freezing makes the bitmap read-only and usable from any thread. This matters because
            // the caller resumes with ConfigureAwait(false) and may set Image off the UI thread.
            imageSource.Freeze();

            return imageSource;
        }

        public AsyncCommand SaveImageAsyncCommand =>
            this.GetAsyncCommand(async () =>
                                 {
                                     try
                                     {
                                         if (this.filePath is null)
                                         {
                                             return;
                                         }

                                         // The extension defaults to jpg when the path is not an
                                         // existing local file, such as an http address, or has no
                                         // dot. For a path ending in photo.png, the last piece of
                                         // the split is png.
                                         var ext = "jpg";
                                         if (FileExtensions.FileExists(this.filePath))
                                         {
                                             if (this.filePath.Contains("."))
                                             {
                                                 var exts = this.filePath.Split('.');
                                                 ext = exts[exts.Length - 1];
                                             }
                                         }

                                         // The suggested name is the current local time as
                                         // yyyyMMddHHmmss plus the extension, and the extension is
                                         // also passed into the localized format filter.
                                         var sfd = new LightSaveFile
                                         {
                                             Title   = Lang.Get(LangKey.Save),
                                             Path    = $"{DateTime.Now:yyyyMMddHHmmss}.{ext}",
                                             Formats = Lang.Get(LangKey.JpgFiles, ext)
                                         };
                                         // A cancelled or null dialog result counts as false and
                                         // ends the command without saving.
                                         if (!(await sfd.ShowModalAsync().ConfigureAwait(false)).GetValueOrDefault())
                                         {
                                             return;
                                         }

                                         // Paths starting with http, in any letter case, are
                                         // downloaded with WebClient; all other paths are treated
                                         // as local files and copied.
                                         if (this.filePath.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                                         {
                                             using var client = new WebClient();
                                             client.DownloadFile(this.filePath, sfd.Path);
                                         }
                                         else
                                         {
                                             FileExtensions.CopyFile(this.filePath, sfd.Path);
                                         }

                                         if (PathExtensions.Exists(sfd.Path))
                                         {
                                             PathExtensions.OpenInExplorer(sfd.Path);
                                         }
                                     }
                                     catch (Exception ex)
                                     {
                                         // Any failure in the dialog, the download or the copy is
                                         // logged here, so no exception leaves the lambda.
                                         Log.Error("ImageFilePreviewer.Download_Click error", ex);
                                     }
                                 });
    }
}
