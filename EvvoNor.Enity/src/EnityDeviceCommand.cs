/*
 * Plain data holder tying a named command string to a device through DeviceID. Its accessors store
 * values as given, without validation or change notification.
 */
namespace EvvoNor.Enity
{
    public class EnityDeviceCommand 
    {
        private string _id;
        private string _deviceId;
        private string _name;
        private string _command;
        /// <summary>
        /// Defaults to false, so a command counts as private only when isEnterCode is set
        /// explicitly.
        /// </summary>
        private bool _isEnterCode = false;
        /// <summary>
        /// 命令ID
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 设备ID
        /// </summary>
        public string DeviceID
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }
        /// <summary>
        /// 命行名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// 命行对应的指令
        /// </summary>
        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }
        /// <summary>
        /// 是否开发商私有
        /// </summary>
        public bool isEnterCode
        {
            get { return _isEnterCode; }
            set { _isEnterCode = value; }
        }
    }
}
