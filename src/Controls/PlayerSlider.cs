using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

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
            // 点击轨道时滑块移到该处并开始拖动，松开时同样结束于 OnThumbDragCompleted
            this.IsMoveToPointEnabled = true;
        }

        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            this.PositionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
