namespace EvvoNor.Enity
{
    /// <summary>
    /// 信号：在信号表里的组（G）和编号（N）
    /// </summary>
    public class EnitySignal
    {
        public SignalTable SigTable { get; set; }
    }

    /// <summary>
    /// 信号表位置
    /// </summary>
    public class SignalTable
    {
        /// <summary>
        /// 组
        /// </summary>
        public string G { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string N { get; set; }
    }

    /// <summary>
    /// 信号预监：预监的信号组（G）和编号（N）
    /// </summary>
    public class EnityRoutingPreview
    {
        public string G { get; set; }
        public string N { get; set; }
    }

    /// <summary>
    /// 反馈：作为动作源时的类型为反馈
    /// </summary>
    public class EnityFeedBack
    {
        public ActionSourceType ActionType
        {
            get { return ActionSourceType.FeedBack; }
        }
    }

    /// <summary>
    /// 操作者可操作的对象（按键、旋钮等标注的基类）
    /// </summary>
    public abstract class EnityInteractor
    {
    }
}
