/*
 * Code-behind for a file preview control that does nothing beyond loading its XAML layout.
 */
using AnalyzeUI.Common.Models;
using AnalyzeUI.Preview.Binder;
using LUE.Binder;
using LUE.Resource;
using System.Windows.Controls;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// PreviewFile.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewFile : UserControl
    {
        public PreviewFile()
        {
            InitializeComponent();
        }
    }
}
