/*
 * Plays audio and video previews through LibVLC. MediaModel is one process-wide instance that owns
 * a single LibVLC and MediaPlayer, and it mirrors the player's events into bindable properties
 * such as Duration, Position and IsPlaying. Every PreviewVideo_Model shares this instance. In
 * OnPreviewAsync a PreviewVideo_Model picks the path to play, converting audio and 3gp files
 * through the file-operate service. In OnViewCreatedAsync it hooks up the slider and toggle button
 * and starts playback. Disposing a preview stops the shared player and disposes its VideoView.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using AnalyzeUI.Common.Interfaces;
using AnalyzeUI.Common.Models;
using AnalyzeUI.FileTypeChecker;
using AnalyzeUI.Preview.Binder;
using LibVLCSharp.Shared;
using LibVLCSharp.WPF;
using LUE.Binder;
using LUE.IO;
using VideoView = LibVLCSharp.WPF.VideoView;

namespace AnalyzeUI.Preview.Previews
{
    public class MediaModel : Model
    {
        private static readonly LibVLC      libVlc;
        private static readonly MediaPlayer mediaPlayer;
        private                 TimeSpan    duration;
        private                 TimeSpan    position;
        private                 double      positionValue;
        private                 bool        isPlaying;
        private                 bool        isStop;

        /// <summary>
        /// Runs once, on first use of MediaModel. Instance is created here, and the handlers below
        /// later write the player's state into it. Core.Initialize loads the native LibVLC
        /// libraries before any LibVLC object is built.
        /// </summary>
        static MediaModel()
        {
            Instance = new MediaModel();

            Core.Initialize();

            libVlc      = new LibVLC();
            mediaPlayer = new MediaPlayer(libVlc);

            mediaPlayer.LengthChanged += (_, args) => { Instance.Duration = TimeSpan.FromMilliseconds(args.Length); };

            mediaPlayer.TimeChanged += (_, args) => { Instance.Position = TimeSpan.FromMilliseconds(args.Time); };

            // PositionChanged reports a fraction of the media length from 0 to 1, while
            // TimeChanged reports milliseconds; both are mirrored.
            mediaPlayer.PositionChanged += (_, args) => { Instance.PositionValue = args.Position; };

            mediaPlayer.Playing += (_, _) =>
                                   {
                                       Instance.IsPlaying = mediaPlayer.IsPlaying;
                                       Instance.IsStop    = false;
                                   };

            mediaPlayer.Paused += (_, _) => { Instance.IsPlaying = mediaPlayer.IsPlaying; };

            // On stop, the position values go back to zero and IsStop turns true. The toggle
            // button uses IsStop to reload the media instead of resuming it.
            mediaPlayer.Stopped += (_, _) =>
                                   {
                                       Instance.IsPlaying    = mediaPlayer.IsPlaying;
                                       Instance.Position     = TimeSpan.Zero;
                                       Instance.PositionValue = 0;
                                       Instance.IsStop        = true;
                                   };
        }

        private MediaModel()
        {
        }

        public static MediaModel Instance { get; }

        public TimeSpan Duration
        {
            get => this.duration;
            set => this.SetValue(ref this.duration, value);
        }

        public TimeSpan Position
        {
            get => this.position;
            set => this.SetValue(ref this.position, value);
        }

        public double PositionValue
        {
            get => this.positionValue;
            set => this.SetValue(ref this.positionValue, value);
        }

        public bool IsPlaying
        {
            get => this.isPlaying;
            set => this.SetValue(ref this.isPlaying, value);
        }

        public bool IsStop
        {
            get => this.isStop;
            set => this.SetValue(ref this.isStop, value);
        }

        public MediaPlayer Player => mediaPlayer;

        /// <summary>
        /// Builds a new Media for the path, stops whatever is playing and starts the new media.
        /// fromType tells LibVLC whether path is a file path or a location such as a URL.
        /// </summary>
        public void Play(string path, FromType fromType)
        {
            var media = new Media(libVlc, path, fromType);
            mediaPlayer.Stop();
            mediaPlayer.Play(media);
        }

        public void Play()
        {
            mediaPlayer.Play();
        }

        public void Pause()
        {
            mediaPlayer.Pause();
        }

        /// <summary>
        /// Duration is cleared at once, but the player is stopped on a pool thread and the method
        /// does not wait for it. The Stopped handler resets the rest of the state when it fires.
        /// </summary>
        public void Stop()
        {
            this.Duration = TimeSpan.Zero;
            Task.Run(() => mediaPlayer.Stop());
        }

        /// <summary>
        /// Takes the same 0 to 1 fraction that PositionChanged reports and narrows it to float; for
        /// example, 0.5 seeks to the middle.
        /// </summary>
        public void SetPosition(double newPosition)
        {
            mediaPlayer.Position = (float) newPosition;
        }
    }

    public class PreviewVideo_Model : PreviewViewModel
    {
        private readonly IFileOperateService fileOperateService;
        /// <summary>
        /// The path that OnPreviewAsync picked: the source, a converted target, or a URL.
        /// </summary>
        private          string?             filePath;
        private          VideoView?          videoView;


        public PreviewVideo_Model(IFileOperateService fileOperateService)
        {
            this.fileOperateService = fileOperateService;
        }

        public MediaModel Model => MediaModel.Instance;

        public override async Task OnPreviewAsync(PreviewData newData)
        {
            // Audio from an http address plays directly. Local audio is converted to the target
            // path, and the source is used instead when no target file exists afterwards.
            if (newData.Category.Equals(FileCategory.Audio))
            {
                if (newData.FilePath.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    this.filePath = newData.FilePath;
                }
                else
                {
                    await this.fileOperateService.ConvertAudioAsync(newData.FilePath, newData.TargetPath).ConfigureAwait(false);
                    if (!PathExtensions.Exists(newData.TargetPath))
                    {
                        this.filePath = newData.FilePath;
                    }
                    else
                    {
                        this.filePath = newData.TargetPath;
                    }
                }
            }
            else
            {
                this.filePath = newData.FilePath;
            }

            // This runs after the category branch, so a .3gp file is always played from its
            // converted target path. The check is an exact, case-sensitive string match.
            if (newData.Extension == ".3gp")
            {
                await this.fileOperateService.ConvertVideoAsync(newData.FilePath, newData.TargetPath).ConfigureAwait(false);
                this.filePath = newData.TargetPath;
            }
        }

        protected override async Task OnViewCreatedAsync()
        {
            await base.OnViewCreatedAsync().ConfigureAwait(false);
            // Without a PreviewVideo view, nothing is hooked up and playback never starts.
            if (this.View is not PreviewVideo video)
            {
                return;
            }

            this.videoView = video.VideoView;
            // The handlers are attached to the view's controls on the dispatcher at Background
            // priority, and playback starts only after that queued work completes.
            await this.InvokeAsync(() =>
                                   {
                                       video.ProgressSlider.PositionChanged += (_, _) => { this.Model.SetPosition(video.ProgressSlider.Value); };

                                       // While playing, the toggle pauses. After a stop it reloads
                                       // the media through Play(); otherwise it resumes the paused
                                       // media.
                                       video.ToggleButton.Click += (_, _) =>
                                                                   {
                                                                       if (this.Model.IsPlaying)
                                                                       {
                                                                           this.Model.Pause();
                                                                       }
                                                                       else
                                                                       {
                                                                           if (this.Model.IsStop)
                                                                           {
                                                                               this.Play();
                                                                           }
                                                                           else
                                                                           {
                                                                               this.Model.Play();
                                                                           }
                                                                       }
                                                                   };
                                   },
                                   DispatcherPriority.Background).ConfigureAwait(false);
            this.Play();
        }

        private void Play()
        {
            if (this.filePath is null)
            {
                return;
            }

            try
            {
                // An existing local file plays as a path and an http address plays as a location;
                // any other path plays nothing.
                if (FileExtensions.FileExists(this.filePath))
                {
                    this.Model.Play(this.filePath, FromType.FromPath);
                }
                else if (this.filePath.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    this.Model.Play(this.filePath, FromType.FromLocation);
                }
            }
            catch (Exception ex)
            {
                // Errors from creating or starting the media are logged, not rethrown.
                LUE.Logging.Log.Error(ex);
            }
        }

        protected override void DisposeOverride()
        {
            base.DisposeOverride();
            // Stops the shared player, so closing this preview ends playback for every preview
            // that uses it.
            this.Model.Stop();
            this.videoView?.Dispose();
        }
    }
}
