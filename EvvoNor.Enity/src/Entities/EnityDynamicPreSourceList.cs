/*
 * Configures a dynamic preview-source list control and keeps every instance in the static All
 * collection. The Enity* overrides work on that shared collection rather than on the instance they
 * are called on, so any instance can register or count the others. CreateEnity makes a 200×300
 * list for a window. Clone copies the base state through CloneOwn, then gives the copy its own
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 控件配置--动态预览源列表:Rtsps为预览窗口的码流,Inputs为可轮流预览的输入源
    /// </summary>
    public class EnityDynamicPreSourceList : EnityControl
    {
        /// <summary>
        /// 工程中的全部动态预览源列表
        /// </summary>
        public static ObservableCollection<EnityDynamicPreSourceList> All = new ObservableCollection<EnityDynamicPreSourceList>();

        private string _binding;//绑定设备的编号
        private EShowType _orientation = EShowType.Vertical;
        /// <summary>
        /// The three lists start out empty, so they stay non-null until a setter assigns null.
        /// </summary>
        private List<Inputs> _inputs = new List<Inputs>();
        private List<string> _rtsps = new List<string>();
        private List<string> _mainRtsps = new List<string>();

        #region 实体对象管理
        public override void EnityAdd(EnityControl enobj)
        {
            // Throws InvalidCastException if enobj is another control type; adding the same object
            // twice lists it twice.
            All.Add((EnityDynamicPreSourceList)enobj);
        }

        public override void EnityRemove(EnityControl enobj)
        {
            // Removes the first matching reference; an object that is not in All is ignored.
            All.Remove((EnityDynamicPreSourceList)enobj);
        }

        public override int EnityCount()
        {
            return All.Count;
        }

        public override List<EnityControl> EnityAll()
        {
            // Returns a new list on each call, so changing the result does not change All.
            List<EnityControl> items = new List<EnityControl>();
            foreach (EnityDynamicPreSourceList item in All)
            {
                items.Add(item);
            }
            return items;
        }
        #endregion

        /// <summary>
        /// 在窗口WinID的拖放位置新建200×300的列表
        /// </summary>
        public static EnityDynamicPreSourceList CreateEnity(double left, double top, string WinID)
        {
            EnityDynamicPreSourceList list = new EnityDynamicPreSourceList();
            list.EnityInitByCreate(left, top);
            // These are set after EnityInitByCreate, so they override any size it applies.
            list.Width = 200;
            list.Height = 300;
            list.WindowID = WinID;
            list.Name = "动态预览源列表";
            return list;
        }

        /// <summary>
        /// 绑定设备的编号
        /// </summary>
        public string Binding
        {
            get { return _binding; }
            set { _binding = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 排列方向
        /// </summary>
        public EShowType Orientation
        {
            get { return _orientation; }
            set { _orientation = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 输入源
        /// </summary>
        public List<Inputs> Inputs
        {
            get { return _inputs; }
            set { _inputs = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 预览窗口的码流地址
        /// </summary>
        public List<string> Rtsps
        {
            get { return _rtsps; }
            set { _rtsps = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 主码流地址
        /// </summary>
        public List<string> MainRtsps
        {
            get { return _mainRtsps; }
            set { _mainRtsps = value; OnPropertyChanged(); }
        }

        public override bool IsPanel
        {
            get { return false; }
        }

        public override string EnityName
        {
            // Equals the class's simple name, which is the same key Utility.EnityType uses for
            // this type.
            get { return typeof(EnityDynamicPreSourceList).Name; }
        }

        /// <summary>
        /// 复制全部属性(列表另建一份),副本有新的ID
        /// </summary>
        public override EnityControl Clone()
        {
            EnityDynamicPreSourceList list = new EnityDynamicPreSourceList();
            list.CloneOwn(this);
            // The list constructors copy element references only. The copy's Inputs items are the
            // same objects as the original's, but adding or removing items affects only one list.
            list.Inputs = new List<Inputs>(this.Inputs);
            list.Rtsps = new List<string>(this.Rtsps);
            list.MainRtsps = new List<string>(this.MainRtsps);
            return list;
        }
    }

    /// <summary>
    /// 动态预览源列表的一个输入源
    /// </summary>
    [Serializable]
    public class Inputs
    {
        /// <summary>
        /// 输入源名称
        /// </summary>
        public string Name { get; set; }

        public override string ToString()
        {
            // Returns null when Name is unset.
            return Name;
        }
    }
}
