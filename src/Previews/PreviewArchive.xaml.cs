/*
 * Shows an archive preview. OnPreviewAsync only stores the file path. Once the view exists,
 * OnViewCreatedAsync passes that path to the control's ArchivePreviewer through the dispatcher at
 * background priority. The path therefore reaches the control only if preview data arrived before
 * the view was created.
 */
using AnalyzeUI.Common.Models;
using AnalyzeUI.Preview.Binder;
using LUE.Binder;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Windows.Threading;
using System;
using LUE.Services;
using AnalyzeUI.Preview.Config;
using AnalyzeUI.Preview.Archive;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// PreviewArchive.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewArchive : UserControl
    {
        public PreviewArchive()
        {
            InitializeComponent();
        }
    }

    public class PreviewArchive_Model : PreviewViewModel
    {
        private string filePath;

        public override Task OnPreviewAsync(PreviewData newData)
        {
            this.filePath = newData.FilePath;

            return Task.CompletedTask;
        }

        protected override async Task OnViewCreatedAsync()
        {
            await base.OnViewCreatedAsync().ConfigureAwait(false);

            // A null path means no preview data has come in yet, so the control is left untouched.
            if (this.filePath is not null)
                await this.InvokeAsync(() =>
                {
                    var view = (PreviewArchive)this.View;

                    view.ArchivePreviewer.FilePath = this.filePath;
                }, DispatcherPriority.Background).ConfigureAwait(false);
        }
    }
}
