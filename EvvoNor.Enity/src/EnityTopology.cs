/*
 * Describes one placed topology node: its own ID, the DeviceID it refers to, its Left/Top
 * position, its zIndex and a lock flag, with a static All collection for nodes. The two static
 * helpers pass an id straight through as text.
 */
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    public class EnityTopology
    {
        public static ObservableCollection<EnityTopology> All = new ObservableCollection<EnityTopology>();
        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init(ObservableCollection<EnityTopology> list)
        {



        }
        //字段
        private string _id;

        private string _deviceId;
        //属性
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string DeviceID
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        private double _left;
        public double Left
        {
            get { return _left; }
            set { _left = value; }
        }

        private double _top;
        public double Top
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// A new node starts locked, because IsLock begins as true rather than false.
        /// </summary>
        private bool _isLock = true;
        public bool IsLock
        {
            get { return _isLock; }
            set { _isLock = value; }
        }

        private int _zIndex;
        public int zIndex
        {
            get { return _zIndex; }
            set { _zIndex = value; }
        }

        //方法
        public static string GetDevIdById(string id)
        {
            // String interpolation turns a null id into an empty string, so this returns "" for
            // null and the same text otherwise; GetIdByDevId below works the same way.
            return $"{id}";
        }

        public static string GetIdByDevId(string devId)
        {
            return $"{devId}";
        }

    }

}
