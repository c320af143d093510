/*
 * Shows a text or code file in an AvalonEdit editor. Two attached properties drive the control: a
 * change to Ext picks syntax highlighting by file extension, and a change to Code replaces the
 * editor's document. The model fills its own Ext and Code. Property lists are converted to XML
 * text and marked ".xml". Every other file has its encoding detected and is read whole as text.
 */
using AnalyzeUI.Common.Models;
using AnalyzeUI.Preview.Binder;
using AnalyzeUI.Preview.Config;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;
using LUE.Binder;
using LUE.Services;
using Claunia.PropertyList;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using UtfUnknown;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// PreviewCode.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewCode : UserControl
    {
        /// <summary>
        /// The change callback casts the target to PreviewCode, so this property only has an effect
        /// when set on this control.
        /// </summary>
        public static readonly DependencyProperty ExtProperty =
           DependencyProperty.RegisterAttached(
               "Ext", typeof(string), typeof(PreviewCode),
               new PropertyMetadata(null, OnExtChanged));

        public static string GetExt(DependencyObject d)
            => (string)d.GetValue(ExtProperty);
        public static void SetExt(DependencyObject d, string value)
            => d.SetValue(ExtProperty, value);

        private static void OnExtChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string? val = GetExt(d);
            // A null or blank extension leaves the current highlighting as it is.
            if (!string.IsNullOrWhiteSpace(val))
                ((PreviewCode)d).TextEditor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(val);
        }

        public static readonly DependencyProperty CodeProperty =
           DependencyProperty.RegisterAttached(
               "Code", typeof(string), typeof(PreviewCode),
               new PropertyMetadata(null, OnCodeChanged));

        public static string GetCode(DependencyObject d)
             => (string)d.GetValue(CodeProperty);
        public static void SetCode(DependencyObject d, string value)
            => d.SetValue(CodeProperty, value);

        private static void OnCodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string? val = GetCode(d);
            ((PreviewCode)d).TextEditor.Document = new TextDocument(val ?? string.Empty);
        }
        public PreviewCode()
        {
            InitializeComponent();
        }
    }

    public class PreviewCode_Model : PreviewViewModel
    {
        private string ext = string.Empty;
        public string Ext
        {
            get => ext;
            set => SetValue(ref this.ext, value);
        }

        private string code = string.Empty;
        public string Code
        {
            get => code;
            set => SetValue(ref this.code, value);
        }

        public override Task OnPreviewAsync(PreviewData newData)
        {
            // The suffix match is ordinal and case-sensitive: "Info.plist" takes this branch, but
            // "INFO.PLIST" falls through to plain text reading.
            if (newData.Extension.EndsWith(".plist", StringComparison.Ordinal))
            {
                this.Ext = ".xml";
                // The plist is parsed into objects and serialised back as XML, so it can be shown
                // with XML highlighting.
                this.Code = PropertyListParser.Parse(newData.FilePath).ToXmlPropertyList();
            }
            else
            {
                DetectionResult? result = CharsetDetector.DetectFromFile(newData.FilePath);
                // If detection yields no result or no encoding, Encoding.Default is used instead.
                Encoding encoding = result?.Detected?.Encoding ?? Encoding.Default;

                Ext = newData.Extension;
                // The whole file is loaded into one string, which can be costly for large files.
                Code = File.ReadAllText(newData.FilePath, encoding);
            }

            return Task.CompletedTask;
        }
    }
}
