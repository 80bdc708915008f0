/*
 * Acts as a process-wide notification hub: most events are static, so any code can raise one
 * through the matching On method and every subscriber anywhere receives it, while the
 * property-edit event alone lives on an instance. Each On method reads its event into a local and
 * invokes it only when at least one handler is attached. UCObject carries the identity, position
 * and hosted object of a placed control together with its own EventNotify, and
 * DesignerChangedEventArgs carries the payload for the device-changed event.
 */
using System;

namespace EvvoNor.Contract
{
    /// <summary>
    /// 系统中各种事件通知，包括系统的UserControl和Windows的新增、激活、删除、选中等变化
    /// </summary>
    public class EventNotify
    {

        /// <summary>
        /// 窗口拖动事件
        /// </summary>
        public static event EventHandler<EventArgs> DropWinEvent;
        //消息传递
        public static event EventHandler<EventArgs> DropUCEvent;

        /// <summary>
        /// Static events keep their subscribers reachable for the life of the process, so an object
        /// that attaches a handler here stays in memory until it removes that handler.
        /// </summary>
        public static event EventHandler<EventArgs> ActiveEvent;
        public static event EventHandler<EventArgs> CloseEvent;
        //实体属性修改事件
        public event EventHandler<EventArgs> PropertyEidtEvent;
        //删除通知
        public static event EventHandler<EventArgs> DeleteControlEvent;
        //综合实体，系统设备选择事件
        public static event EventHandler<EventArgs> DeviceSelectEvent;
        //系统设备选择改变
        public static event EventHandler<EventArgs> SystemDeviceEidtEvent;

        public static event EventHandler<EventArgs> ReDrawDesignerEvent;

        public static event EventHandler<EventArgs> DrawDesignerItemEvent;

        public static event EventHandler<EventArgs> DeleteDeviceItemEvent;

        public static event EventHandler<EventArgs> WinSelectEvent;

        /// <summary>
        /// Unlike the other events, this one passes a DesignerChangedEventArgs, so subscribers can
        /// read the change state and the prior source.
        /// </summary>
        public static event EventHandler<DesignerChangedEventArgs> DevicesChanged;



        public static void OnReDrawDesinger(object sender, EventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a NullReferenceException. Handlers then run
            // synchronously on the caller's thread in subscription order, and an exception from
            // one stops the rest.
            EventHandler<EventArgs> handler = EventNotify.ReDrawDesignerEvent;
            if (handler != null) handler(sender, e);
        }
        public static void OnDeleteDeviceItem(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = EventNotify.DeleteDeviceItemEvent;
            if (handler != null) handler(sender, e);
        }
        public static void OnDevicesChanged(object sender, DesignerChangedEventArgs e)
        {
            EventHandler<DesignerChangedEventArgs> handler = EventNotify.DevicesChanged;
            if (handler != null) handler(sender, e);
        }

        public static void OnDrawDesingerItem(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = EventNotify.DrawDesignerItemEvent;
            if (handler != null) handler(sender, e);

        }

        public static void OnDropWin(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = EventNotify.DropWinEvent;
            if (handler != null) handler(sender, e);

        }

        //消息传递
        public static void OnDropUC(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = EventNotify.DropUCEvent;
            if (handler != null) handler(sender, e);

        }


        /// <summary>
        /// Takes no event arguments, so subscribers always receive EventArgs.Empty.
        /// </summary>
        public static void OnCloseUC(object sender)
        {
            EventHandler<EventArgs> handler = EventNotify.CloseEvent;
            if (handler != null) handler(sender, EventArgs.Empty);

        }

        /// <summary>
        /// The e parameter is ignored here, as in the five raise methods that follow: subscribers
        /// get EventArgs.Empty, so any data has to travel in sender.
        /// </summary>
        public static void OnWinSelect(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = EventNotify.WinSelectEvent;
            if (handler != null) handler(sender, EventArgs.Empty);
        }
        public static void OnDeviceSelect(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = EventNotify.DeviceSelectEvent;
            if (handler != null) handler(sender, EventArgs.Empty);
        }
        public static void OnActive(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = EventNotify.ActiveEvent;
            if (handler != null) handler(sender, EventArgs.Empty);
        }
        public static void OnSystemDeviceEidt(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = EventNotify.SystemDeviceEidtEvent;
            if (handler != null) handler(sender, EventArgs.Empty);
        }
        /// <summary>
        /// This instance method pairs with the instance event, so it reaches only handlers attached
        /// to this particular EventNotify, for example the one held in a UCObject's Notify.
        /// </summary>
        public void OnPropertyEidt(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = PropertyEidtEvent;
            if (handler != null) handler(sender, EventArgs.Empty);
        }
        public static void OnDeleteControlEvent(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = DeleteControlEvent;
            if (handler != null) handler(sender, EventArgs.Empty);
        }
    }
    /// <summary>
    /// 保存UC的对象，这是每个UC的外壳和实体对象
    /// </summary>
    public class UCObject
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string WinID { get; set; }
        /// <summary>
        /// 保存具体的UC
        /// </summary>
        public object EnityObj { get; set; }
        /// <summary>
        /// Holding a separate EventNotify per UCObject lets property-edit handlers be attached to
        /// one control rather than shared globally.
        /// </summary>
        public EventNotify Notify { get; set; }
        public string Icon { get; set; }

    }
    /// <summary>
    /// 改变的类型及信息
    /// </summary>
    public class DesignerChangedEventArgs
    {
        public DesignerChangedStat Stat { get; set; }
        /// <summary>
        /// Typed as object, so subscribers must cast it to whatever type the raising code supplies.
        /// </summary>
        public object OldSource { get; set; }

    }

}
