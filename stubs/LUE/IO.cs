// Stands in for the LUE UI library (LUE.IO, LUE.Systems): paths, files and the user's folders.
using System;
using System.Diagnostics;
using System.IO;

namespace LUE.IO
{
    public static class PathExtensions
    {
        public static string Combine(this string path, string name) => Path.Combine(path, name);

        public static string GetFileName(this string path) => Path.GetFileName(path);

        public static bool Exists(this string path) => File.Exists(path) || Directory.Exists(path);

        public static void CreateFolder(this string path) => Directory.CreateDirectory(path);

        public static string[] GetFolders(this string path) => Directory.GetDirectories(path);

        public static string[] GetFiles(this string path) => Directory.GetFiles(path);

        public static void OpenInExplorer(this string path)
            => Process.Start("explorer.exe", Directory.Exists(path) ? $"\"{path}\"" : $"/select,\"{path}\"");
    }

    public static class FileExtensions
    {
        private static readonly string[] units = { "B", "KB", "MB", "GB", "TB" };

        public static bool FileExists(string path) => File.Exists(path);

        public static void CopyFile(string source, string target) => File.Copy(source, target, true);

        public static string FileSize2String(double size, double unit)
        {
            int i = 0;
            for (; size >= unit && i < units.Length - 1; i++)
                size /= unit;
            return $"{size:0.0} {units[i]}";
        }
    }
}

namespace LUE.Systems
{
    public static class SystemPath
    {
        public static string Temp => Path.GetTempPath();

        public static string Desktop => Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
    }
}
