/*
 * A fixed set of event types. The constructor is private, so only the static instances declared
 * here exist; Name is the key under which actions are grouped.
 */
namespace EvvoNor.Enity
{
    /// <summary>
    /// 事件类型,Name为事件在动作表中的键
    /// </summary>
    public class EventType
    {
        /// <summary>
        /// 触发事件
        /// </summary>
        public static readonly EventType Trigger = new EventType("触发事件");

        private EventType(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }
}
