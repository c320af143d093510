using System.Windows.Controls;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// Interaction logic for PreviewImageExif.xaml
    /// </summary>
    public partial class PreviewImageExif : UserControl
    {
        /// <summary>
        /// Hosts the EXIF view. All content comes from the XAML.
        /// </summary>
        public PreviewImageExif()
        {
            InitializeComponent();
        }
    }
}
