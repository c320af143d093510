/*
 * Reports a new playback position only for user input: a press on the track, after the base class
 * has jumped the value there, or the end of a thumb drag. Values set from code raise no
 * PositionChanged, so a player can move the slider without hearing its own update back.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace AnalyzeUI.Preview.Controls
{
    /// <summary>
    /// 播放进度条：只在用户拖动或点击时报告新位置
    /// </summary>
    public class PlayerSlider : Slider
    {
        public event EventHandler PositionChanged;

        public PlayerSlider()
        {
            // 点击轨道时滑块直接移到该处（不经拖动），由 OnPreviewMouseLeftButtonDown 报告；拖动松开时由 OnThumbDragCompleted 报告
            this.IsMoveToPointEnabled = true;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            var thumb   = (this.GetTemplateChild("PART_Track") as Track)?.Thumb;
            // Read before the base call moves the thumb to the pointer; a press on the thumb
            // itself is left to drag completion, and a missing template part means no report.
            var onTrack = this.IsMoveToPointEnabled && thumb != null && !thumb.IsMouseOver;
            base.OnPreviewMouseLeftButtonDown(e);
            if (onTrack)
            {
                this.PositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            this.PositionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
