/*
 * Lists, for each preview kind, the extensions that _Rules matches against PreviewData.Extension.
 * Each entry is lowercase with a leading dot, because the comparison is exact.
 */
namespace AnalyzeUI.Preview.Config
{
    /// <summary>
    /// 各预览方式支持的扩展名
    /// </summary>
    public static class PreviewExtensions
    {
        public static readonly string[] Code = { ".txt", ".log", ".ini", ".xml", ".json", ".plist", ".csv", ".md", ".cs", ".java", ".js", ".css", ".py", ".c", ".cpp", ".h", ".sql", ".sh", ".bat" };
        public static readonly string[] Image = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff", ".ico", ".webp", ".heic" };
        /// <summary>
        /// Audio extensions are listed here too, so by extension alone they also open in the video
        /// model.
        /// </summary>
        public static readonly string[] Video = { ".mp4", ".avi", ".mkv", ".mov", ".wmv", ".flv", ".3gp", ".mp3", ".wav", ".wma", ".aac", ".amr", ".m4a", ".ogg", ".flac" };
        public static readonly string[] Html = { ".html", ".htm" };
        public static readonly string[] Email = { ".eml" };
        public static readonly string[] SQLite = { ".db", ".sqlite", ".sqlite3", ".db3" };
        public static readonly string[] Office = { ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".rtf", ".pdf" };
        /// <summary>
        /// Only the last extension counts: "logs.tar.gz" gives ".gz" and so matches this list.
        /// </summary>
        public static readonly string[] Archive = { ".zip", ".rar", ".7z", ".tar", ".gz" };
    }
}
