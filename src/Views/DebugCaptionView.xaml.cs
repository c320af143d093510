/*
 * Caption bar of the debug preview window. Its command makes sure a "PreviewTemp" folder exists
 * under the system temp path and then opens it in Explorer.
 */
using LUE.Binder;
using LUE.Interfaces;
using LUE.IO;
using LUE.Services;
using LUE.Systems;
using System.Windows.Controls;

namespace AnalyzeUI.Preview.Views
{
    /// <summary>
    /// DebugCaptionView.xaml 的交互逻辑
    /// </summary>
    public partial class DebugCaptionView : UserControl
    {
        public DebugCaptionView()
        {
            InitializeComponent();
        }
    }

    public class DebugCaptionView_Model : ViewModel
    {
        public Command OpenTempCommand => GetCommand(() =>
         {
             string p = PathExtensions.Combine(SystemPath.Temp, "PreviewTemp");
             // The folder is created first, so opening it works even before any preview has
             // written there.
             p.CreateFolder();
             p.OpenInExplorer();
         });
    }
}
