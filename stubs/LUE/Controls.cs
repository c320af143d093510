// Stands in for the LUE UI library (LUE.Controls, LUE.Controls.DataTable, LUE.Resource): controls and a converter.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace LUE.Controls
{
    public class LightButton : Button
    {
    }

    public class LightZoomViewer : ScrollViewer
    {
        private const double Step = 1.25;
        private double scale = 1;

        public LightZoomViewer()
        {
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        public void ZoomIn() => Zoom(this.scale * Step);

        public void ZoomOut() => Zoom(this.scale / Step);

        public void Reset() => Zoom(1);

        private void Zoom(double value)
        {
            this.scale = value;
            if (this.Content is FrameworkElement child)
            {
                child.Width = this.ActualWidth * value;
                child.Height = this.ActualHeight * value;
            }
        }
    }
}

namespace LUE.Controls.DataTable
{
    public class LightTable : DataGrid
    {
    }
}

namespace LUE.Resource
{
    public class NullToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is null ? Visibility.Visible : Visibility.Collapsed;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
