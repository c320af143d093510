/*
 * Debug window for trying out previews. The model sets the title, a 1280 by 960 size and the debug
 * caption model. It exposes OpenFileAction, which logs the chosen path and replaces Data with new
 * PreviewData for that file.
 */
using AnalyzeUI.Common.Models;
using AnalyzeUI.Localization;
using LUE.Binder;
using LUE.IO;
using LUE.Localization;
using LUE.Services;
using LUE.Systems;
using System;
using System.Windows.Controls;

namespace AnalyzeUI.Preview.Views
{
    /// <summary>
    /// DebugView.xaml 的交互逻辑
    /// </summary>
    public partial class DebugView : UserControl
    {
        public DebugView()
        {
            InitializeComponent();
        }
    }

    public sealed class DebugView_Model : WindowModel
    {
        public Action<string> OpenFileAction { get; }
        public override string Title { get; set; } = Lang.Get(LangKey.预览调试);
        public override double Width { get; set; } = 1280;
        public override double Height { get; set; } = 960;
        public override ViewModel CaptionViewModel { get; } = Service.CreateInstance<DebugCaptionView_Model>(null);
        public DebugView_Model()
        {
            OpenFileAction = OnOpenFile;
        }

        private PreviewData data;
        public PreviewData Data
        {
            get => data;
            set => SetValue(ref this.data, value);
        }

        private void OnOpenFile(string path)
        {
            LUE.Logging.Log.Error("预览文件：" + path);
            // The first argument is a "PreviewDebug" folder under the system temp path. The file
            // category is passed as Unknown rather than detected here.
            this.Data = new PreviewData(PathExtensions.Combine(SystemPath.Temp, "PreviewDebug"), path, FileTypeChecker.FileCategory.Unknown);
        }
    }
}
