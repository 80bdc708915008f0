using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 插入动作的位置
    /// </summary>
    public enum InsertAction
    {
        /// <summary>
        /// 放在最后
        /// </summary>
        TheEnd,
    }

    /// <summary>
    /// 标注动作中心：当前标注的动作列表的增加与修改
    /// </summary>
    public class EnityMarkedCenter
    {
        private static readonly EnityMarkedCenter instance = new EnityMarkedCenter();

        public static EnityMarkedCenter GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 当前标注的动作列表
        /// </summary>
        public ObservableCollection<EnityAction> ActionList { get; set; }

        /// <summary>
        /// 加入动作；没有当前动作列表时不加，返回 false。TheEnd 放在最后，不用参照动作 target
        /// </summary>
        public bool AddActionData(EnityAction action, EnityAction target, InsertAction insert)
        {
            if (ActionList == null)
            {
                return false;
            }
            ActionList.Add(action);
            return true;
        }

        /// <summary>
        /// 用窗口数据 {GoName, Arguments, ProcessName} 修改动作
        /// </summary>
        public bool UpdateActionData(EnityAction action, dynamic args)
        {
            action.DataInit(args);
            return true;
        }
    }
}
