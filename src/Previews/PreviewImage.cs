/*
 * Wires the image view's zoom and rotate buttons to the ZoomViewer and the RotateTransform, and
 * resets the zoom whenever the control is resized.
 */
using System.Windows;
using System.Windows.Controls;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// Interaction logic for PreviewImage.xaml
    /// </summary>
    public partial class PreviewImage : UserControl
    {
        public PreviewImage()
        {
            this.InitializeComponent();
            this.SizeChanged += this.OnSizeChanged;
            this.ZoomIn.Click += this.ZoomInOnClick;
            this.ZoomOut.Click += this.ZoomOutOnClick;
            this.Rotate.Click += this.RotateOnClick;
        }

        private void RotateOnClick(object sender, RoutedEventArgs e)
        {
            // Each click adds a quarter turn, so the angle grows through 90, 180, 270, 360 and
            // beyond instead of wrapping. The zoom is then reset so the turned image starts from
            // the default view.
            this.RotateTransform.Angle += 90;
            this.ZoomViewer.Reset();
        }

        private void ZoomOutOnClick(object sender, RoutedEventArgs e)
        {
            this.ZoomViewer.ZoomOut();
        }

        private void ZoomInOnClick(object sender, RoutedEventArgs e)
        {
            this.ZoomViewer.ZoomIn();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.ZoomViewer.Reset();
        }
    }
}
