/*
 * Runs real files through PreviewContentView_Model and checks which preview model it settles on
 * and what that model then holds. Each test writes its bytes into a fresh temporary folder through
 * one helper, so every case goes through the same entry point. The three cases cover GB18030 text
 * with no encoding marker, an OpenStep property list that must come out as XML, and an email whose
 * headers and HTML body must be parsed.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using AnalyzeUI.Common.Models;
using AnalyzeUI.FileTypeChecker;
using AnalyzeUI.Preview.Previews;
using AnalyzeUI.Preview.Views;
using LUE.Services;
using Xunit;

namespace AnalyzeUI.Preview.Tests
{
    /// <summary>
    /// The preview job as PreviewView_Model runs it: OnPreviewDataAsync picks the preview model and fills it.
    /// </summary>
    public class PreviewContentViewTests
    {
        /// <summary>
        /// The working folder passed in is a subfolder named temp beside the file, and the category
        /// is Unknown. The await must leave IsLoading false, and the chosen model must be exactly
        /// T, since Assert.IsType rejects derived types.
        /// </summary>
        private static async Task<T> PreviewAsync<T>(string fileName, byte[] content)
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string path = Path.Combine(folder, fileName);
            File.WriteAllBytes(path, content);

            var model = Service.CreateInstance<PreviewContentView_Model>();
            await model.OnPreviewDataAsync(new PreviewData(Path.Combine(folder, "temp"), path, FileCategory.Unknown));

            Assert.False(model.IsLoading);
            return Assert.IsType<T>(model.ViewModel);
        }

        [Fact]
        public async Task Gb18030TextIsDetectedAndShown()
        {
            // "这是一个中文文本文件，用于测试编码检测。预览时应当正确显示汉字，而不是乱码。" in GB18030
            var bytes = Convert.FromHexString(
                "D5E2CAC7D2BBB8F6D6D0CEC4CEC4B1BECEC4BCFEA3ACD3C3D3DAB2E2CAD4B1E0C2EBBCECB2E2A1A3" +
                "D4A4C0C0CAB1D3A6B5B1D5FDC8B7CFD4CABEBABAD7D6A3ACB6F8B2BBCAC7C2D2C2EBA1A3");

            var code = await PreviewAsync<PreviewCode_Model>("中文.TXT", bytes);

            // An exact match shows the bytes were not read as UTF-8 or Latin-1, which would turn
            // them into replacement marks or accented letters.
            Assert.Equal("这是一个中文文本文件，用于测试编码检测。预览时应当正确显示汉字，而不是乱码。", code.Code);
            // The file was named with .TXT, so Ext comes back lower-cased.
            Assert.Equal(".txt", code.Ext);
        }

        [Fact]
        public async Task OpenStepPlistIsShownAsXml()
        {
            // The braces, semicolons and parenthesised list are the OpenStep text form of a
            // property list, not XML.
            var code = await PreviewAsync<PreviewCode_Model>("info.plist",
                Encoding.ASCII.GetBytes("{ Name = Preview; Items = (first, second); }"));

            Assert.Equal(".xml", code.Ext);
            // After conversion the dictionary key becomes a key element, and both the plain value
            // and the array items become string elements.
            Assert.StartsWith("<?xml", code.Code);
            Assert.Contains("<key>Name</key>", code.Code);
            Assert.Contains("<string>Preview</string>", code.Code);
            Assert.Contains("<string>second</string>", code.Code);
        }

        [Fact]
        public async Task EmailHeadersAndBodyAreRead()
        {
            // The Subject is an RFC 2047 base64 encoded word in UTF-8, so it must be decoded
            // before the check. The body is declared text/html.
            var email = await PreviewAsync<PreviewEmail_Model>("mail.eml", Encoding.UTF8.GetBytes(
                "From: Alice <alice@example.com>\r\n" +
                "To: Bob <bob@example.com>, Carol <carol@example.com>\r\n" +
                "Cc: Dave <dave@example.com>\r\n" +
                "Subject: =?utf-8?B?5rWL6K+V6YKu5Lu2?=\r\n" +
                "Date: Tue, 01 Dec 2026 10:30:00 +0000\r\n" +
                "MIME-Version: 1.0\r\n" +
                "Content-Type: text/html; charset=utf-8\r\n" +
                "\r\n" +
                "<html><body><p>你好</p></body></html>\r\n"));

            Assert.Equal("测试邮件", email.Subject);
            Assert.Contains("alice@example.com", email.From);
            Assert.Contains("bob@example.com", email.To);
            // Both addresses on the To line must survive, not only the first.
            Assert.Contains("carol@example.com", email.To);
            Assert.Contains("dave@example.com", email.Cc);
            // The header carries +0000, so comparing in UTC keeps the check independent of the
            // machine's time zone. A missing date leaves Time null, which fails the comparison.
            Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0, DateTimeKind.Utc), email.Time?.ToUniversalTime());
            // The text/html body lands in Html, with its non-ASCII text intact.
            Assert.Contains("<p>你好</p>", email.Html);
        }
    }
}
