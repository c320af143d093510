// Stands in for the AnalyzeUI analysis back end behind IFileOperateService: it makes no EXIF reading,
// converts an image to PNG with WPF's decoders, and hands audio and video on unchanged (libVLC plays them itself).
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using AnalyzeUI.Common.Interfaces;
using AnalyzeUI.Proto.Messages;

namespace AnalyzeUI.Preview
{
    public class FileOperateService : IFileOperateService
    {
        public Task<ImageExifResponse> GetImageExifAsync(string path) => Task.FromResult(new ImageExifResponse());

        public Task ConvertImageAsync(string source, string target) => Task.Run(() =>
        {
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            using var input = File.OpenRead(source);
            var decoder = BitmapDecoder.Create(input, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.OnLoad);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(decoder.Frames[0]);
            using var output = File.Create(target);
            encoder.Save(output);
        });

        public Task ConvertAudioAsync(string source, string target) => CopyAsync(source, target);

        public Task ConvertVideoAsync(string source, string target) => CopyAsync(source, target);

        private static Task CopyAsync(string source, string target) => Task.Run(() =>
        {
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(source, target, true);
        });
    }
}
