/*
 * Defines a live-broadcast element as an EnityControl that reports itself as a panel and carries a
 * binding string and a background string. New instances come from the static factory, which sets a
 * fixed size and copies the drop position and window ID. A static observable collection is
 * declared for instances of this type.
 */
using NativeModel;
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    public class EnityLiveBroadcast : EnityControl
    {
        #region  继承方法
        public override void EnityAdd(EnityControl enobj) { }
        public override void EnityRemove(EnityControl enobj) { }
        /// <summary>
        /// Static, so one collection is shared by all code in the process, and observers can
        /// subscribe to its change notifications.
        /// </summary>
        static public System.Collections.ObjectModel.ObservableCollection<EnityLiveBroadcast> All = new System.Collections.ObjectModel.ObservableCollection<EnityLiveBroadcast>();
        static public void Init(System.Collections.ObjectModel.ObservableCollection<EnityLiveBroadcast> list) { }
        #endregion

        #region  继承实体
        public string Binding { get; set; }
        /// <summary>
        /// Always true for this type, so any code that checks IsPanel treats a broadcast element as
        /// a panel.
        /// </summary>
        public override bool IsPanel
        {
            get { return true; }
        }
        public override string EnityName
        {
            get { return null; }
        }
        public override int EnityCount()
        {
            return 0;
        }
        public override System.Collections.Generic.List<EnityControl> EnityAll()
        {
            return null;
        }
        /// <summary>
        /// A new live-broadcast element is 320 by 180 at the drop point in window WinID.
        /// </summary>
        static public EnityLiveBroadcast CreateEnity(double left, double top, string WinID) { return new EnityLiveBroadcast { Left = (int)left, Top = (int)top, Width = 320, Height = 180, WindowID = WinID }; }
        #endregion

        #region  对象属性
        public string Background { get; set; }
        #endregion
        public override EnityControl Clone()
        {
            return null;
        }
    }

}
