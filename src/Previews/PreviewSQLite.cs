using System.Windows.Controls;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// Interaction logic for PreviewSQLite.xaml
    /// </summary>
    public partial class PreviewSQLite : UserControl
    {
        /// <summary>
        /// Hosts the table grid that the model fills with columns.
        /// </summary>
        public PreviewSQLite()
        {
            InitializeComponent();
            
        }
    }
}
