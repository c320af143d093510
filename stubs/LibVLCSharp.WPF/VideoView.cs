// Stands in for LibVLCSharp.WPF: a child window whose handle the bound MediaPlayer draws video into.
using System.Windows;
using System.Windows.Forms.Integration;
using LibVLCSharp.Shared;

namespace LibVLCSharp.WPF
{
    public class VideoView : WindowsFormsHost
    {
        public static readonly DependencyProperty MediaPlayerProperty = DependencyProperty.Register(
            nameof(MediaPlayer), typeof(MediaPlayer), typeof(VideoView), new PropertyMetadata(null, (d, e) => ((VideoView)d).Attach()));

        private readonly System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel { BackColor = System.Drawing.Color.Black };

        public VideoView()
        {
            this.Child = this.panel;
            this.panel.HandleCreated += (_, _) => Attach();
        }

        public MediaPlayer MediaPlayer
        {
            get => (MediaPlayer)GetValue(MediaPlayerProperty);
            set => SetValue(MediaPlayerProperty, value);
        }

        private void Attach()
        {
            if (this.MediaPlayer is not null && this.panel.IsHandleCreated)
                this.MediaPlayer.Hwnd = this.panel.Handle;
        }
    }
}
