using System.Windows.Controls;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// Interaction logic for _PreviewError.xaml
    /// </summary>
    public partial class _PreviewError : UserControl
    {
        /// <summary>
        /// Displays the error model's message and data.
        /// </summary>
        public _PreviewError()
        {
            InitializeComponent();
        }
    }
}
