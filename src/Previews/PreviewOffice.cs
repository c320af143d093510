using System.Windows.Controls;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// Interaction logic for PreviewOffice.xaml
    /// </summary>
    public partial class PreviewOffice  : UserControl
    {
        /// <summary>
        /// Hosts the office control that the model fills and disposes.
        /// </summary>
        public PreviewOffice()
        {
            InitializeComponent();
        }
    }
}
