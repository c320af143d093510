/*
 * Receives EXIF data as an untyped argument through SetArg1. Anything that is not an
 * ImageExifResponse, null included, is ignored and leaves the previous Exif in place.
 */
using AnalyzeUI.Proto.Messages;
using LUE.Binder;

namespace AnalyzeUI.Preview.Previews
{
    public class PreviewImageExif_Model : ViewModel, IViewModelArgs1
    {
        private ImageExifResponse? exif;

        public ImageExifResponse? Exif
        {
            get => this.exif;
            set => this.SetValue(ref this.exif, value);
        }

        public void SetArg1(object arg)
        {
            if (arg is ImageExifResponse exif)
            {
                this.Exif = exif;
            }
        }
    }
}
