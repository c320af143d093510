/*
 * Hosts a single file preview. OnPreviewDataAsync matches the data against _Rules to get a preview
 * model type, creates that model and awaits its OnPreviewAsync. Any exception is logged and the
 * error preview model takes its place. IsLoading starts true and is cleared whatever the outcome.
 * Disposing this model also disposes whichever preview model it currently holds.
 */
using AnalyzeUI.Common.Models;
using AnalyzeUI.Localization;
using AnalyzeUI.Preview.Binder;
using AnalyzeUI.Preview.Previews;
using LUE;
using LUE.Binder;
using LUE.Localization;
using LUE.Resource;
using LUE.Services;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Threading;

namespace AnalyzeUI.Preview.Views
{
    /// <summary>
    /// PreviewContentView.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewContentView : UserControl
    {
        public PreviewContentView()
        {
            InitializeComponent();
        }
    }

    public class PreviewContentView_Model : ViewModel
    {
        private PreviewViewModel viewModel;
        public PreviewViewModel ViewModel
        {
            get => viewModel;
            set => SetValue(ref this.viewModel, value);
        }

        private string filePath = string.Empty;
        public string FilePath
        {
            get => filePath;
            set => SetValue(ref this.filePath, value);
        }

        private bool isLoading = true;
        public bool IsLoading
        {
            get => isLoading;
            set => SetValue(ref this.isLoading, value);
        }
        private string message = Lang.Get(LangKey.正在加载);
        public string Message
        {
            get => message;
            set => SetValue(ref this.message, value);
        }

        public async Task OnPreviewDataAsync(PreviewData newData)
        {
            try
            {
                this.FilePath = newData.FilePath;

                var type = _Rules.Match(newData);

                this.ViewModel = Service.CreateInstance<PreviewViewModel>(type);

                // If creation returned null, this call throws, and the catch switches to the error
                // view.
                await this.ViewModel.OnPreviewAsync(newData).ConfigureAwait(false);
            }
            catch (System.Exception e)
            {
                LUE.Logging.Log.Error("预览文件错误：" + newData.FilePath, e);

                await SwitchErrorViewAsync(newData).ConfigureAwait(false);
            }
            finally
            {
                // Reached with a null model when the catch's switch failed after clearing
                // ViewModel, which leaves no preview at all.
                if (this.ViewModel is null)
                {
                    LUE.Logging.Log.Error("没有正确预览文件：" + newData.FilePath);

                    await SwitchErrorViewAsync(newData).ConfigureAwait(false);
                }

                // Cleared whether the preview succeeded or fell back to the error view, so the
                // loading indicator always stops.
                this.IsLoading = false;
            }
        }

        private async Task SwitchErrorViewAsync(PreviewData newData)
        {
            //先将原来的清空
            var oldModel = this.ViewModel;
            // ViewModel is cleared before disposal so the view lets go of the old model. The
            // disposal itself is queued on the dispatcher at background priority.
            this.ViewModel = null;
            await InvokeAsync(() =>
            {
                oldModel?.Dispose();
            }, DispatcherPriority.Background).ConfigureAwait(false);

            //使用错误界面
            this.ViewModel = Service.CreateInstance<_PreviewError_Model>();
            // The error model goes through the same OnPreviewAsync call with the same data.
            await this.ViewModel.OnPreviewAsync(newData).ConfigureAwait(false);
        }

        protected override void DisposeOverride()
        {
            base.DisposeOverride();

            this.ViewModel?.Dispose();
        }
    }
}
