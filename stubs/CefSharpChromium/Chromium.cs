// Stands in for the CefSharp browser control: it hands its work to WPF's own WebBrowser.
using System;
using System.Windows;
using System.Windows.Controls;

namespace CefSharpChromium
{
    public class Chromium : ContentControl, IDisposable
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(string), typeof(Chromium),
            new PropertyMetadata(null, (d, e) => { if (e.NewValue is string source && source.Length > 0) ((Chromium)d).browser.Navigate(new Uri(source)); }));

        public static readonly DependencyProperty HtmlProperty = DependencyProperty.Register(
            nameof(Html), typeof(string), typeof(Chromium),
            new PropertyMetadata(null, (d, e) => { if (e.NewValue is string html) ((Chromium)d).browser.NavigateToString(html); }));

        private readonly WebBrowser browser = new WebBrowser();

        public Chromium() => this.Content = this.browser;

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public string Html
        {
            get => (string)GetValue(HtmlProperty);
            set => SetValue(HtmlProperty, value);
        }

        public void Dispose() => this.browser.Dispose();
    }
}
