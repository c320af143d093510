/*
 * Backs a preview whose Message starts as the localized text for LangKey.MsgCannotPreviewFile,
 * read once when the model is built. OnPreviewAsync only stores the incoming PreviewData in Data
 * and leaves Message unchanged.
 */
using System.Threading.Tasks;
using AnalyzeUI.Common.Models;
using AnalyzeUI.Localization;
using AnalyzeUI.Preview.Binder;
using LUE.Localization;

namespace AnalyzeUI.Preview.Previews
{
    public class _PreviewError_Model : PreviewViewModel
    {
        private string       message = Lang.Get(LangKey.MsgCannotPreviewFile);
        private PreviewData? data;

        public string Message
        {
            get => this.message;
            set => this.SetValue(ref this.message, value);
        }

        public PreviewData? Data
        {
            get => this.data;
            set => this.SetValue(ref this.data, value);
        }

        public override Task OnPreviewAsync(PreviewData newData)
        {
            this.Data = newData;
            return Task.CompletedTask;
        }
    }
}
