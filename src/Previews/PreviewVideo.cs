using System.Windows.Controls;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// Interaction logic for PreviewVideo.xaml
    /// </summary>
    public partial class PreviewVideo : UserControl
    {
        /// <summary>
        /// Hosts the video surface, slider and toggle used by the model.
        /// </summary>
        public PreviewVideo()
        {
            InitializeComponent();
        }
    }
}
