/*
 * Top-level preview panel. SetArg1 takes PreviewData and ignores a file path equal to the last
 * one. Otherwise it disposes the current content model, creates a fresh PreviewContentView_Model
 * and starts its loading on a worker thread without awaiting it. TipMessage starts as a prompt to
 * press the preview button.
 */
using AnalyzeUI.Common.Models;
using AnalyzeUI.Localization;
using LUE.Binder;
using LUE.Localization;
using LUE.Resource;
using LUE.Services;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace AnalyzeUI.Preview.Views
{
    /// <summary>
    /// PreviewView.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewView : UserControl
    {
        public PreviewView()
        {
            InitializeComponent();
        }
    }

    public class PreviewView_Model : ViewModel, IViewModelArgs1
    {
        private string tipMessage = Lang.Get(LangKey.点击预览按钮预览文件);
        public string TipMessage
        {
            get => this.tipMessage;
            set => SetValue(ref this.tipMessage, value);
        }

        private PreviewContentView_Model viewModel;
        public PreviewContentView_Model ViewModel
        {
            get => this.viewModel;
            set => SetValue(ref this.viewModel, value);
        }

        protected override void DisposeOverride()
        {
            base.DisposeOverride();

            this.ViewModel?.Dispose();
        }

        private string filePath = string.Empty;
        public void SetArg1(object arg)
        {
            if (!(arg is PreviewData data))
                return;

            // Selecting the same file again does not reload it. Arguments that are not PreviewData
            // were already ignored above.
            if (filePath == data.FilePath)
                return;

            this.filePath = data.FilePath;

            PreviewContentView_Model old = this.ViewModel;
            // Null is set before disposal so the view drops the old content first.
            this.ViewModel = null;
            old?.Dispose();
            this.ViewModel = Service.CreateInstance<PreviewContentView_Model>();
            // Fire-and-forget, so SetArg1 returns at once. OnPreviewDataAsync catches load
            // failures itself and switches to the error view.
            Task.Run(() => this.ViewModel.OnPreviewDataAsync(data));


            if (this.ViewModel is null)
                TipMessage = Lang.Get(LangKey.当前文件不存在预览方式);
        }
    }
}
