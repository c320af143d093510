/*
 * Passes an office document's path and extension to the control inside the PreviewOffice view.
 * OnPreviewAsync only stores the two values, and OnViewCreatedAsync pushes them into the control
 * on the dispatcher. The control therefore gets the path only if the preview ran before the view
 * was created.
 */
using System.Threading.Tasks;
using System.Windows.Threading;
using AnalyzeUI.Common.Models;
using AnalyzeUI.Preview.Binder;

namespace AnalyzeUI.Preview.Previews
{
    public class PreviewOffice_Model : PreviewViewModel
    {
        private string? filePath;
        private string? extension;

        public override Task OnPreviewAsync(PreviewData newData)
        {
            this.filePath  = newData.FilePath;
            this.extension = newData.Extension;
            return Task.CompletedTask;
        }

        protected override async Task OnViewCreatedAsync()
        {
            await base.OnViewCreatedAsync().ConfigureAwait(false);
            // A null path means OnPreviewAsync has not run yet, and the control is left without a
            // path.
            if (this.filePath != null)
            {
                await this.InvokeAsync(() =>
                                       {
                                           var previewOffice = (PreviewOffice) this.View;
                                           previewOffice.Control.Path      = this.filePath;
                                           // A missing extension is passed as an empty string
                                           // rather than null.
                                           previewOffice.Control.Extension = this.extension ?? string.Empty;
                                       },
                                       DispatcherPriority.Background).ConfigureAwait(false);
            }
        }

        protected override void DisposeOverride()
        {
            base.DisposeOverride();
            ((PreviewOffice) this.View).Control.Dispose();
        }
    }
}
