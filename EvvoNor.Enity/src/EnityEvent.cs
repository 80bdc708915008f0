/*
 * Presents the project's timers as an event source by reading EnityTimer.All each time
 * TimerCollection is read.
 */
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 演示里的事件源：定时器
    /// </summary>
    public class EnityEvent
    {
        /// <summary>
        /// 定时器（即工程的全部定时器）
        /// </summary>
        public ObservableCollection<EnityTimer> TimerCollection
        {
            get { return EnityTimer.All; }
        }
    }
}
