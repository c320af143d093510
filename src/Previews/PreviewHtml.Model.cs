/*
 * Hands the previewed path unchanged to the bound Source property, with no reading or checks of
 * its own, so whatever binds Source decides how to load it.
 */
using System.Threading.Tasks;
using AnalyzeUI.Common.Models;
using AnalyzeUI.Preview.Binder;

namespace AnalyzeUI.Preview.Previews
{
    public class PreviewHtml_Model : PreviewViewModel
    {
        private string source = string.Empty;

        public string Source
        {
            get => this.source;
            set => this.SetValue(ref this.source, value);
        }

        public override Task OnPreviewAsync(PreviewData newData)
        {
            this.Source = newData.FilePath;
            return Task.CompletedTask;
        }
    }
}
