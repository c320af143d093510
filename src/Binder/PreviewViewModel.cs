/*
 * Base for view models that show a file preview; each subclass loads a PreviewData asynchronously
 * in OnPreviewAsync.
 */
using System.Threading.Tasks;
using AnalyzeUI.Common.Models;
using LUE.Binder;

namespace AnalyzeUI.Preview.Binder
{
    public abstract class PreviewViewModel : ViewModel
    {
        public abstract Task OnPreviewAsync(PreviewData newData);
    }
}
