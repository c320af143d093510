/*
 * Holds what a preview needs about one file, all worked out once in the constructor: its path, its
 * lowercase extension, its category, and a target path with the same file name inside a temporary
 * folder.
 */
using System.IO;

namespace AnalyzeUI.Common.Models
{
    public class PreviewData
    {
        public PreviewData(string tempFolder, string filePath, FileTypeChecker.FileCategory category)
        {
            FilePath = filePath;
            // Lowercased so that rule lookups ignore case: "C:\in\Photo.JPG" gives ".jpg". A name
            // with no extension gives an empty string, which matches no rule.
            Extension = Path.GetExtension(filePath).ToLowerInvariant();
            Category = category;
            TargetPath = Path.Combine(tempFolder, Path.GetFileName(filePath));
        }

        public string FilePath { get; }
        public string Extension { get; }
        public FileTypeChecker.FileCategory Category { get; }
        public string TargetPath { get; }
    }
}

namespace AnalyzeUI.FileTypeChecker
{
    public enum FileCategory
    {
        Unknown,
        Audio
    }
}

namespace AnalyzeUI.Proto.Messages
{
    public class ImageExifResponse
    {
    }
}
