/*
 * Hosts the HTML view; when disposed, it disposes the named Chromium element if that element is
 * not null.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// Interaction logic for PreviewHtml.xaml
    /// </summary>
    public partial class PreviewHtml : UserControl, IDisposable
    {
        public PreviewHtml()
        {
            InitializeComponent();
        }

        public void Dispose()
        {
            this.Chromium?.Dispose();
        }
    }
}
