/*
 * Picks the view model type that previews a file. Audio, by category, goes to the video model.
 * Otherwise the first rule whose list holds the file's lowercase extension wins, and anything
 * unmatched falls back to the plain file model.
 */
using System;
using System.Linq;
using AnalyzeUI.Common.Models;
using AnalyzeUI.FileTypeChecker;
using AnalyzeUI.Preview.Config;
using AnalyzeUI.Preview.Previews;

namespace AnalyzeUI.Preview.Binder
{
    /// <summary>
    /// 按扩展名选择预览方式
    /// </summary>
    public static class _Rules
    {
        /// <summary>
        /// Rules are checked from top to bottom, so if two lists shared an extension the earlier
        /// rule would win.
        /// </summary>
        private static readonly (string[] Extensions, Type Model)[] rules =
        {
            (PreviewExtensions.Code, typeof(PreviewCode_Model)),
            (PreviewExtensions.Image, typeof(PreviewImage_Model)),
            (PreviewExtensions.Video, typeof(PreviewVideo_Model)),
            (PreviewExtensions.Html, typeof(PreviewHtml_Model)),
            (PreviewExtensions.Email, typeof(PreviewEmail_Model)),
            (PreviewExtensions.SQLite, typeof(PreviewSQLite_Model)),
            (PreviewExtensions.Office, typeof(PreviewOffice_Model)),
            (PreviewExtensions.Archive, typeof(PreviewArchive_Model)),
        };

        public static Type Match(PreviewData data)
        {
            // Category is checked before extensions, so an audio file with any extension, even one
            // in another list, opens in the video model.
            if (data.Category == FileCategory.Audio)
                return typeof(PreviewVideo_Model);

            // When nothing matches, FirstOrDefault yields a default tuple whose Model is null, and
            // ?? turns that into PreviewFile_Model. For example, ".docx" gives PreviewOffice_Model
            // and ".exe" gives PreviewFile_Model.
            return rules.FirstOrDefault(rule => rule.Extensions.Contains(data.Extension)).Model ?? typeof(PreviewFile_Model);
        }
    }
}
