/*
 * Describes monitoring schemes. Init reads them from an XML data file into a caller-supplied
 * collection. A scheme acts as an event trigger: GetActions exposes its action list under the
 * trigger event name. As an action source, GetFunctions offers a fixed catalogue of ten functions,
 * each with its parameters and editor helpers. Some properties are filled only at run time and are
 * excluded from JSON.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 监测方案
    /// </summary>
    public class EnityMonitor : IEventTrigger, IActionSource
    {
        /// <summary>
        /// Shared static collection of schemes. Init fills it only when it is the list passed in.
        /// </summary>
        public static ObservableCollection<EnityMonitor> All=new ObservableCollection<EnityMonitor>();
        /// <summary>
        /// Reads every EnityMonitor element from the monitor file. All thirteen attributes are
        /// required: a missing one throws when .Value is read. Port, LocalPort and Millisecond go
        /// through Convert.ToInt32, which throws FormatException on non-numeric text and
        /// OverflowException outside the int range. ActionList and DevCode are not read from XML,
        /// so a loaded scheme starts with an empty action list.
        /// </summary>
        public static void Init(ObservableCollection<EnityMonitor> list)
        {
            string path = Util.TemplateConfig.DataDirectoryPath + Path.MonitorPath;
            // A missing file leaves the list untouched and raises no error.
            if (!System.IO.File.Exists(path))
                return;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);

            XmlNodeList nodes = doc.GetElementsByTagName("EnityMonitor");
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode node = nodes[i];                
                EnityMonitor em = new EnityMonitor();
                em.ID = node.Attributes.GetNamedItem("ID").Value;
                em.Name = node.Attributes.GetNamedItem("Name").Value;
                em.MonitorType = node.Attributes.GetNamedItem("MonitorType").Value;
                em.IP = node.Attributes.GetNamedItem("IP").Value;
                em.Port = Convert.ToInt32(node.Attributes.GetNamedItem("Port").Value);
                em.LocalPort = Convert.ToInt32(node.Attributes.GetNamedItem("LocalPort").Value);
                // The XML attribute is named DeviceID but fills MonitorDeviceID.
                em.MonitorDeviceID = node.Attributes.GetNamedItem("DeviceID").Value;
                em.CodeType = node.Attributes.GetNamedItem("CodeType").Value;
                em.Millisecond = Convert.ToInt32(node.Attributes.GetNamedItem("Millisecond").Value);
                em.IsQuery = Convert.ToBoolean(node.Attributes.GetNamedItem("IsQuery").Value);
                em.IsServer = Convert.ToBoolean(node.Attributes.GetNamedItem("IsServer").Value);
                em.QueryCommand = node.Attributes.GetNamedItem("QueryCommand").Value;
                em.DeviceProperty = node.Attributes.GetNamedItem("DeviceProperty").Value;
                // Appends to the caller's list. Repeated calls duplicate entries.
                list.Add(em);
            }
        }
        private string _id;
        /// <summary>
        /// 方案ID
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 监测代码
        /// </summary>
        public string Code
        {
            // "D" plus the last 13 characters of the ID. For example, a 20-character ID yields "D"
            // followed by characters 7 to 19. IDs shorter than 13 characters throw.
            get { return "D" + _id.Substring(_id.Length - 13); }
        }

        private string _name;
        /// <summary>
        /// 监测名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _monitorType;
        /// <summary>
        /// 监测类型
        /// </summary>
        public string MonitorType
        {
            get { return _monitorType; }
            set { _monitorType = value; }
        }

        private string _ip;
        /// <summary>
        /// 监测IP地址
        /// </summary>
        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        private int _port;
        /// <summary>
        /// 监测端口
        /// </summary>
        public int Port
        { 
            get { return _port; }
            set { _port = value; }
        }
        private int _localport;
        /// <summary>
        /// 本地端口
        /// </summary>
        public int LocalPort
        { 
            get { return _localport; }
            set { _localport = value; }
        }

        private string _monitorDeviceID;
        /// <summary>
        /// 监测设备ID
        /// </summary>
        public string MonitorDeviceID
        {
            get { return _monitorDeviceID; }
            set { _monitorDeviceID = value; }
        }
        /// <summary>
        /// Excluded from JSON and not set by Init, so it holds a value only when assigned at run
        /// time.
        /// </summary>
        [JsonIgnore]
        public string DevCode
        {
            get;
            set;
        }

        private string _deviceProperty;
        /// <summary>
        /// 设备属性
        /// </summary>
        public string DeviceProperty
        {
            get { return _deviceProperty; }
            set { _deviceProperty = value; }
        }

        /// <summary>
        /// Starts as an empty collection, so GetActions hands out a usable list unless the setter
        /// assigns null.
        /// </summary>
        private ObservableCollection<EnityAction> _ActionList=new ObservableCollection<EnityAction>();
        /// <summary>
        /// 事件列表
        /// </summary>
        public ObservableCollection<EnityAction> ActionList
        {
            get { return _ActionList; }
            set { _ActionList = value; }
        }
        private string _queryCommand;
        /// <summary>
        /// 查询指令
        /// </summary>
        public string QueryCommand
        { 
            get{return _queryCommand;}
            set{_queryCommand=value;}
        }
        private string _codeType;
        /// <summary>
        /// 代码类型
        /// </summary>
        public string CodeType
        { 
            get{return _codeType;}
            set{_codeType=value;}
        }
        private int _millisecond;
        /// <summary>
        /// 时间
        /// </summary>
        public int Millisecond
        { 
            get{return _millisecond;}
            set{_millisecond=value;}
        }
        private bool _isQuery;
        /// <summary>
        /// 是否轮询
        /// </summary>
        public bool IsQuery
        { 
            get{return _isQuery;}
            set{_isQuery=value;}
        }
        /// <summary>
        /// 正在接收的客户端（运行时），设置改动后清空
        /// </summary>
        [JsonIgnore]
        public List<string> RecvClients { get; } = new List<string>();

        private bool _isServer;
        /// <summary>
        /// 是否服务方式
        /// </summary>
        public bool IsServer
        {
            get { return _isServer; }
            set { _isServer = value; }
        }
        #region IActionSource 成员

        public ActionSourceType ActionType
        {
            get { return ActionSourceType.Monitor; }
        }

        /// <summary>
        /// Holds the list built by the most recent GetFunctions call. Each call replaces it with a
        /// new list.
        /// </summary>
        private List<EMFunctionInfo> funcs;
        public List<EMFunctionInfo> GetFunctions()
        {
            funcs = new List<EMFunctionInfo>();
            // ActionType is fixed to Monitor, so every entry below is always added.
            if (this.ActionType == ActionSourceType.Monitor)
            {
                {
                    // The first of two "send data" entries. This one also takes the target IP and
                    // port.
                    EMFunctionInfo func = new EMFunctionInfo("发送数据", new EMParameter[] { 
                                                new EMParameter("Ip地址","填写对方监测端口地址","Monitor"),
                                                new EMParameter("端口","填写对方监测端口号","Monitor"),
                                                new EMParameter("编码方式","选择编码方式(Unicode,UTF8,MBK)","Monitor"),
                                                new EMParameter("命令体","编辑与主机通信的命令体","Monitor")
                                                 });
                    funcs.Add(func);
                }

                {
                    // Same name as the entry above but only encoding and body parameters. Anything
                    // that matches functions by name alone cannot tell the two apart.
                    EMFunctionInfo func = new EMFunctionInfo("发送数据", new EMParameter[] { 
                                                new EMParameter("编码方式","选择编码方式(Unicode,UTF8,MBK)","Monitor"),
                                                new EMParameter("命令体","编辑与主机通信的命令体","Monitor")
                                                 });
                    funcs.Add(func);
                }

                {
                    // Serial-port monitoring, with port and baud-rate parameters.
                    EMFunctionInfo func = new EMFunctionInfo("监测串口数据", new EMParameter[] {
                                                new EMParameter("串口","选择串口","Monitor"),
                                                new EMParameter("波特率","填写设备默认波特率","Monitor")});
                    funcs.Add(func);
                }

                {
                    // The device object ID is typed "int" and edited through an object-selection
                    // helper. The other two parameters use input boxes.
                    EMFunctionInfo func = new EMFunctionInfo("向设备指令接口推送数据", new EMParameter[] { 
                                                new EMParameter("设备对象ID","引用的第三方设备ID", "int", new List<EMFunctionInfo> { EMFunctionInfo.GetFunction("对象选择","None") }),
                                                new EMParameter("指令名称"," 指令名称","String",new List<EMFunctionInfo> { EMFunctionInfo.GetFunction("输入框","弹出数字框") }),
                                                new EMParameter("参数值","参数值","String",new List<EMFunctionInfo> { EMFunctionInfo.GetFunction("输入框","弹出数字框") })
                                                 });
                    funcs.Add(func);
                }
                {
                    // Writes a global variable's monitored value, given its name and new value as
                    // strings.
                    EMFunctionInfo func = new EMFunctionInfo("写全局变量监测值", new EMParameter[] { 
                                                new EMParameter("变量名称", "填写需要修改的变量名", "String", new List<EMFunctionInfo> { EMFunctionInfo.GetFunction("输入框","弹出数字框") }),
                                                new EMParameter("变量值", "填写需要修改的变量值", "String", new List<EMFunctionInfo> { EMFunctionInfo.GetFunction("输入框","弹出数字框") })
                                                 });
                    funcs.Add(func);
                }

                {
                    // Same memory-write function that EnityMemory offers, but built without the
                    // handler-signature argument.
                    EMFunctionInfo func = new EMFunctionInfo("写内存监测", new EMParameter[] {
                                                         new EMParameter("内存值", "强制改变内存监测值", "String", new List<EMFunctionInfo> {EMFunctionInfo.GetFunction("输入框","弹出数字框")}) });
                    funcs.Add(func);
                }
                {
                    // This entry, the layout entry and the click entry share the same three
                    // parameters. In each, the object ID has type text "-1" and a helper marked
                    // "None".
                    EMFunctionInfo func = new EMFunctionInfo("监测事件传值", new EMParameter[] { 
                                                new EMParameter("对象ID", "一体化监测平台对象ID","-1",new List<EMFunctionInfo> { EMFunctionInfo.GetFunction("无","None") }),
                                                new EMParameter("指令名称", "指令名称", "String", new List<EMFunctionInfo> {EMFunctionInfo.GetFunction("输入框","弹出数字框") }),
                                                new EMParameter("数值变量名称", "包括内外存储", "String", new List<EMFunctionInfo> {EMFunctionInfo.GetFunction("输入框","弹出数字框") }) });
                    funcs.Add(func);
                }
                {
                    EMFunctionInfo func = new EMFunctionInfo("监测布局传值", new EMParameter[] { 
                                                new EMParameter("对象ID", "一体化监测平台对象ID","-1",new List<EMFunctionInfo> { EMFunctionInfo.GetFunction("无","None") }),
                                                new EMParameter("指令名称", "指令名称", "String", new List<EMFunctionInfo> {EMFunctionInfo.GetFunction("输入框","弹出数字框") }),
                                                new EMParameter("数值变量名称", "包括内外存储", "String", new List<EMFunctionInfo> {EMFunctionInfo.GetFunction("输入框","弹出数字框") }) });
                    funcs.Add(func);
                }

                {
                    // The second parameter lets the user pick from referable objects through the
                    // object-selection helper.
                    EMFunctionInfo func = new EMFunctionInfo("获取按钮对象", new EMParameter[] {
                                                new EMParameter("按钮变量名称","填写获取按钮对象指令","String",new List<EMFunctionInfo>{EMFunctionInfo.GetFunction("输入框","弹出数字框")}),
                                                new EMParameter("获取对象列表","选择可供引用的对象列表","String",new List<EMFunctionInfo>{EMFunctionInfo.GetFunction("对象选择","None")})
                                                });
                    funcs.Add(func);
                }

                {
                    EMFunctionInfo func = new EMFunctionInfo("触发点击事件", new EMParameter[] { 
                                                new EMParameter("对象ID", "一体化监测平台对象ID","-1",new List<EMFunctionInfo> { EMFunctionInfo.GetFunction("无","None") }),
                                                new EMParameter("指令名称", "指令名称", "String", new List<EMFunctionInfo> {EMFunctionInfo.GetFunction("输入框","弹出数字框") }),
                                                new EMParameter("数值变量名称", "包括内外存储", "String", new List<EMFunctionInfo> {EMFunctionInfo.GetFunction("输入框","弹出数字框") }) });
                    funcs.Add(func);
                }
                

            }
            // Always returns ten entries, in the order added above.
            return funcs;
        }
        #endregion
        /// <summary>
        /// Returns a single key, the trigger event name, mapped to this scheme's own ActionList
        /// instance. Adding to or removing from that collection changes the scheme's actions
        /// directly.
        /// </summary>
        public Dictionary<String, ObservableCollection<EnityAction>> GetActions()
        {
            Dictionary<String, ObservableCollection<EnityAction>> actions = new Dictionary<string, ObservableCollection<EnityAction>>();
            actions.Add(EventType.Trigger.Name, this.ActionList);
            return actions;
        }
    }
}
