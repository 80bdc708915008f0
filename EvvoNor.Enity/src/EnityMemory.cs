/*
 * Loads memory entries from an XML data file into a caller-supplied collection, one entry per
 * Memory element. Each entry can act as an action source that offers a single memory-write
 * function. Every entry also derives a short code from the tail of its ID. Init leaves the list
 * unchanged when the file is missing, so callers must handle an empty result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace EvvoNor.Enity
{
    public class EnityMemory:IActionSource
    {
        /// <summary>
        /// Backing field for ID. Code reads its last 13 characters, so the field must be set before
        /// Code is read.
        /// </summary>
        private string _id;
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }


        /// <summary>
        /// 内存代码
        /// </summary>
        public string Code
        {
            // Prefixes "M" to the last 13 characters of the ID. For a 17-character ID
            // "abcdefghijklmnopq", Substring(4) gives "efghijklmnopq" and the code is
            // "Mefghijklmnopq". An ID shorter than 13 characters throws
            // ArgumentOutOfRangeException, and a null ID throws NullReferenceException.
            get { return "M" + _id.Substring(_id.Length-13); }
           
        }

        /// <summary>
        /// 内存名称
        /// </summary>
        private string _name;
        /// <summary>
        /// 内存名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Init never sets this field, so entries loaded from XML keep the default false.
        /// </summary>
        private bool _isInt;
        public bool isInt
        {
            get { return _isInt; }
            set { _isInt = value; }
        }

        /// <summary>
        /// 内存值
        /// </summary>
        private string _value;
        /// <summary>
        /// 内存值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 是否同步
        /// </summary>
        private bool _isSyn;
        /// <summary>
        /// 是否同步
        /// </summary>
        public bool IsSyn
        {
            get { return _isSyn; }
            set { _isSyn = value; }
        }

        /// <summary>
        /// 是否系统
        /// </summary>
        private bool _isSystem;
        /// <summary>
        /// 是否系统
        /// </summary>
        public bool IsSystem
        {
            get { return _isSystem; }
            set { _isSystem = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        private string _mark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Mark
        {
            get { return _mark; }
            set { _mark = value; }
        }

        #region IActionSource 成员

        public ActionSourceType ActionType
        {
            // Fixed to Memory for every instance.
            get { return ActionSourceType.Memory; }
        }

        /// <summary>
        /// Builds a new list on each call, so callers never share one list.
        /// </summary>
        public List<EMFunctionInfo> GetFunctions()
        {
            List<EMFunctionInfo> list = new List<EMFunctionInfo>();
            // ActionType always returns Memory, so this branch always runs and the list always
            // holds exactly one entry.
            if (this.ActionType == ActionSourceType.Memory)
            {
                {
                    // The single function has one string parameter, edited through an input-box
                    // helper. The last argument is a handler signature kept as plain text.
                    EMFunctionInfo func = new EMFunctionInfo("写内存监测", new EMParameter[] {
                                                         new EMParameter("内存值", "强制改变内存监测值", "String", new List<EMFunctionInfo> {EMFunctionInfo.GetFunction("输入框","弹出数字框")}) },
                        "MemoryChg(object sender, Arm.CreateHO.UtilityLibrary.NotificationEventArgs e)");
                    list.Add(func);
                }
              


            }
            return list;
        }

        #endregion
        /// <summary>
        /// 加载存储器
        /// </summary>
        /// <param name="list">存储器列表</param>
        public static void Init(ObservableCollection<EnityMemory> list)
        {
            // The file location is the template data directory joined with the configured memory
            // file path.
            string path = Util.TemplateConfig.DataDirectoryPath + Path.MemoryPath;
            // A missing file is not an error: the method returns and the list is left as it was.
            if (!System.IO.File.Exists(path))
                return;

            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources such as DTDs or entities named in the file are
            // not fetched while loading.
            doc.XmlResolver = null;
            doc.Load(path);            

            // Matches Memory elements at any depth, in document order.
            XmlNodeList nodes = doc.GetElementsByTagName("Memory");
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode node = nodes[i];
                EnityMemory mem = new EnityMemory();
                // Each attribute is required. If one is absent, GetNamedItem returns null and
                // reading .Value throws, which stops the load after the earlier entries were
                // already added.
                mem.ID = node.Attributes.GetNamedItem("ID").Value;
                mem.Name = node.Attributes.GetNamedItem("Name").Value;
                mem.Value = node.Attributes.GetNamedItem("Value").Value;
                // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other text
                // throws FormatException.
                mem.IsSyn = Convert.ToBoolean(node.Attributes.GetNamedItem("Syn").Value);
                mem.IsSystem = Convert.ToBoolean(node.Attributes.GetNamedItem("System").Value);
                mem.Mark = node.Attributes.GetNamedItem("Mark").Value;

                // Entries go into the list passed in, not into All. Calling Init twice on the same
                // list duplicates every entry.
                list.Add(mem);
            }
            nodes = null;
            doc=null;
        }
        /// <summary>
        /// Shared static collection. Init fills it only when a caller passes All itself.
        /// </summary>
        public static ObservableCollection<EnityMemory> All = new ObservableCollection<EnityMemory>();
    }
}
