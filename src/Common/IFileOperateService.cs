/*
 * Declares the asynchronous file operations the preview uses: reading an image's EXIF data, and
 * converting image, audio or video files from a source path to a target path.
 */
using System.Threading.Tasks;
using AnalyzeUI.Proto.Messages;

namespace AnalyzeUI.Common.Interfaces
{
    public interface IFileOperateService
    {
        Task<ImageExifResponse> GetImageExifAsync(string path);
        Task ConvertImageAsync(string source, string target);
        Task ConvertAudioAsync(string source, string target);
        Task ConvertVideoAsync(string source, string target);
    }
}
