/*
 * Describes an address-book control for the designer. Each instance carries layout, a background
 * and a binding string, and a static All collection tracks every registered instance of the type.
 * The EnityControl overrides add to, remove from, count and copy out of that shared collection,
 * and Init swaps it wholesale. CreateEnity produces a new instance with default geometry.
 * GetActions exposes its one event list under a display key, and GetFunctions returns a fresh
 * catalogue of callable function descriptors with their parameters and return-shape remarks.
 */
using System.Windows;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 控件配置--地址簿
    /// </summary>
    public class EnityAddressBook : EnityControl, IEventTrigger, IActionSource
    {
        /// <summary>
        /// Shared by every instance and changed through EnityAdd and EnityRemove. Because it is a
        /// public static field, Init or any other assignment replaces it, and code that kept the
        /// old reference keeps seeing the old collection.
        /// </summary>
        public static ObservableCollection<EnityAddressBook> All = new ObservableCollection<EnityAddressBook>();

        private string background;

        /// <summary>
        /// 绑定方法
        /// </summary>
        private string binding;

        /// <summary>
        /// Backing field for DialingEvent; it stays null until the getter first runs and creates
        /// it.
        /// </summary>
        private ObservableCollection<EnityAction> _dialingEvent;

        #region 实体对象管理
        public override void EnityAdd(EnityControl enobj)
        {
            // The cast throws InvalidCastException when enobj is a different EnityControl type.
            // Duplicates are not checked, so adding the same instance twice lists it twice.
            All.Add((EnityAddressBook)enobj);
        }

        public override void EnityRemove(EnityControl enobj)
        {
            // ObservableCollection.Remove returns false and changes nothing when the item is
            // absent, and that result is dropped here, so removing an unregistered instance is
            // silent; with duplicates only the first occurrence goes.
            All.Remove((EnityAddressBook)enobj);
        }

        /// <summary>
        /// 事件初始化
        /// </summary>
        public static void Init(ObservableCollection<EnityAddressBook> list)
        {
            // Replaces the reference rather than copying items, so the caller's collection becomes
            // the registry and later EnityAdd and EnityRemove calls change it directly; passing
            // null makes EnityCount and the other overrides throw.
            All = list;
        }

        public override int EnityCount()
        {
            // Counts whichever collection Init last installed, or the initial empty one.
            return All.Count;
        }

        public override List<EnityControl> EnityAll()
        {
            // Builds a new list on each call, so the result is a snapshot: later changes to All
            // don't appear in it, and adding to it registers nothing. The loop only upcasts each
            // item to EnityControl.
            List<EnityControl> items = new List<EnityControl>();
            foreach (EnityAddressBook item in All) {
                items.Add(item);
            }
            return items;
        }
        #endregion

        /// <summary>
        /// 创建控件对象
        /// </summary>
        /// <returns></returns>
        public static EnityAddressBook CreateEnity(double left, double top, string WinID)
        {
            // The int casts truncate toward zero, e.g. left 12.7 becomes 12 and -3.9 becomes -3;
            // size defaults to 140 by 90.
            EnityAddressBook eneity = new EnityAddressBook
            {
                Left = (int)left,
                Top = (int)top,
                Width = 140,
                Height = 90,
                WindowID = WinID
            };
            // Set after the initializer, from the project-wide default held in Projects.
            eneity.FontSize = Projects.AresDefaultFontSize;
            return eneity;
        }

        public string Binding
        {
            get { return binding; }
            // The field is updated before OnPropertyChanged, so listeners that read Binding during
            // the notification see the new value.
            set { binding = value; OnPropertyChanged(); }
        }

        public override bool IsPanel
        {
            // Constant for this type: every address book reports itself as a panel control.
            get { return true; }
        }

        public override string EnityName
        {
            // Uses typeof rather than GetType, so the name stays EnityAddressBook even for an
            // instance of a subclass.
            get { return typeof(EnityAddressBook).Name; }
        }

        public string Background
        {
            get { return background; }
            set { background = value; OnPropertyChanged(); }
        }

        public string Code
        {
            // Fixed per type with no setter: every address-book instance reports the same DdType
            // value.
            get { return DdType.地址簿; }
        }

        public ActionSourceType ActionType
        {
            get { return ActionSourceType.AddressBook; }
        }

        public override EnityControl Clone()
        {
            return null;
        }

        /// <summary>
        /// 获取支持的动作列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            // A new dictionary is built on each call, but its value is the same collection that
            // DialingEvent returns, so actions added through the dictionary land on this control.
            // Reading DialingEvent here also forces its lazy creation, so the entry is never null.
            return new Dictionary<string, ObservableCollection<EnityAction>>() {
                { "响铃",DialingEvent}
            };
        }

        public ObservableCollection<EnityAction> DialingEvent
        {
            get
            {
                // The first read, or the first read after the setter stores null, yields an empty
                // collection rather than null.
                if (_dialingEvent == null)
                {
                    _dialingEvent = new ObservableCollection<EnityAction>();
                }
                return _dialingEvent;
            }
            // Assigns without a change notification, unlike Binding and Background, so bound views
            // are not told the list was swapped.
            set { _dialingEvent = value; }
        }

        public List<EMFunctionInfo> GetFunctions()
        {
            // Returns descriptors in the order they are added. The entries only describe callable
            // functions by name, parameters and a Remark giving the return shape; nothing here
            // runs them.
            List<EMFunctionInfo> functions = new List<EMFunctionInfo>();
            #region ---获取列表
            // List group: whole-list, per-department and paged variants. Entries without Params
            // leave that property as EMFunctionInfo initializes it.
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAllAddressListToLocal",
                Description = "获取地址簿列表(本地)",
                Remark =  "返回值：{LIST<String>}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAllAddressListByDept",
                Description = "获取组织架构下的成员列表",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "DeptID", Description = "组织架构ID" }
                }, 
                Remark =  "返回值：{LIST<String>}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAllAddressListInDept",
                Description = "获取当前组织架构的成员列表",
                Remark =  "返回值：{LIST<String>}" 
            });
            // Paged variant with parameters in the order DeptID, StartIndex, EndIndex. The
            // descriptor gives only that order, not whether EndIndex is inclusive.
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAddressListByDept",
                Description = "以分页方式获取组织架构下的成员列表",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "DeptID", Description = "组织架构ID" },
                    new EMValueInfo() { Name = "StartIndex", Description = "起始数量" },
                    new EMValueInfo() { Name = "EndIndex", Description = "结束数量" }
                }, 
                Remark =  "返回值：{LIST<String>}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAddressListInDept",
                Description = "以分页方式获取当前组织架构的成员列表",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "DeptID", Description = "组织架构ID" },
                    new EMValueInfo() { Name = "StartIndex", Description = "起始数量" },
                    new EMValueInfo() { Name = "EndIndex", Description = "结束数量" }
                }, 
                Remark =  "返回值：{LIST<String>}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAddressListCountByDept",
                Description = "获取组织架构下的成员数量",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "DeptID", Description = "组织架构ID" }
                }, 
                Remark =  "返回值：{Int}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAddressListCountInDept",
                Description = "获取当前组织架构的成员数量",
                Remark =  "返回值：{Int}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAddressListCountToLocal",
                Description = "获取地址簿列表(本地)",
                Remark =  "返回值：{Int}" 
            }); 
            #endregion
            #region ---获取详情
            // Shares its Name with the next entry. The two differ only in Params (SipAccount alone
            // versus DeptID then SipAccount), so a consumer must match on parameters as well as
            // Name to tell them apart.
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAddressInfo",
                Description = "根据SIP账号获取用户信息（调试/在线）",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "SipAccount", Description = "SIP账号" }
                }, 
                Remark =  "返回值：{Dictionary<String,String>}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAddressInfo",
                Description = "根据SIP账号、组织架构获取用户信息",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "DeptID", Description = "组织架构ID" },
                    new EMValueInfo() { Name = "SipAccount", Description = "SIP账号" }
                }, 
                Remark =  "返回值：{Dictionary<String,String>}" 
            });
            // Takes no parameters, and its Remark lists the keys of the returned map rather than a
            // type.
            functions.Add(new EMFunctionInfo
            {
                Name = "GetCmdParam",
                Description = "获取状态参数(IP,SIP,手机号码)",
                Remark =  "返回值：{DeptName=组织名称,SipState=SIP账户,SipAccount=SIP账户,IP=终端IP,Mobile=绑定的手机号码}"
            }); 
            #endregion
            #region ---组织架构
            // Department group: lookups by DeptID or for the current department, plus
            // dispatch-device lists, counts and avatar paths.
            functions.Add(new EMFunctionInfo
            {
                Name = "GetDeptInfo",
                Description = "查找组织架构信息",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "DeptID", Description = "组织架构ID" }
                }, 
                Remark =  "返回值：{Dictionary<String,String>}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetCurrentDept",
                Description = "获取当前组织架构信息",
                Remark =  "返回值：{Dictionary<String,String>}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetDeptTalkGroup",
                Description = "获取组织架构下群组架构信息",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "DeptID", Description = "组织架构ID" }
                }, 
                Remark =  "返回值：{Dictionary<String,String>}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetDeptTalkGroupCount",
                Description = "获取组织架构下群组架构数量",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "DeptID", Description = "组织架构ID" }
                }, 
                Remark =  "返回值：{Int}"
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAllAddressListForDispatch",
                Description = "获取调度方终端的地址簿列表(终端同地址簿界面一致)",
                Remark =  "返回值：{LIST<String>}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetAllDeviceByDispatch",
                Description = "获取调度方终端的地址簿列表(终端同地址簿界面一致)",
                Remark =  "返回值：{LIST<String>}" 
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetDispatchDeviceCount",
                Description = "获取调度设备数量",
                Remark =  "返回值：{Int}" 
            });
            // The only device lookup keyed by a terminal SIP account that returns a single string.
            functions.Add(new EMFunctionInfo
            {
                Name = "GetDeviceImagePath",
                Description = "获取调度设备头像",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "SipAccount", Description = "终端SIP账号" }
                }, 
                Remark =  "返回值：{String}"
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetMyImagePath",
                Description = "获取当前登录用户的头像",
                Remark =  "返回值：{String}"
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetDeviceInDept",
                Description = "获取当前组织架构下的调度设备列表",
                Remark =  "返回值：{LIST<String>}"
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetDeviceInfo",
                Description = "根据SIP账号获取调度设备信息",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() { Name = "SipAccount", Description = "SIP账号" }
                }, 
                Remark =  "返回值：{Dictionary<String,String>}"
            });
            #endregion
            #region ---群组管理
            // Group-management entries. Per their Remarks, CreateTalkGroup, MonitorPhoneNumber and
            // SilentCall return a map whose success key holds True or False, while the others
            // return nothing.
            functions.Add(new EMFunctionInfo
            {
                Name = "CreateTalkGroup",
                Description = "临时创建群组",
                Remark =  "返回值：{MAP—key=success,value=True/False}",
                Params = new List<EMValueInfo>() { 
                    new EMValueInfo()
                    {
                        Name = "GroupName", Description = "群组名称"
                    },new EMValueInfo()
                    {
                        Name = "SipList", Description = "sip账号列表"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SilentGroup",
                Description = "关闭群组呼叫",
                Remark =  "返回值：{}",
                Params = new List<EMValueInfo>() { 
                    new EMValueInfo()
                    {
                        Name = "GroupID", Description = "群组ID"
                    } 
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SilentGroups",
                Description = "关闭(一组)群组呼叫",
                Remark =  "返回值：{}",
                Params = new List<EMValueInfo>() { 
                    new EMValueInfo()
                    {
                        // Per its description, this single parameter carries a whole list of group
                        // IDs rather than one ID.
                        Name = "GroupIDs", Description = "(数组)List<strig> 群组ID集合"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "MonitorPhoneNumber",
                Description = "监听电话呼叫",
                Remark =  "返回值：{MAP—key=success,value=True/False}",
                Params = new List<EMValueInfo>() { 
                    new EMValueInfo()
                    {
                        Name = "PhoneNumber", Description = "终端号码"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SilentCall",
                Description = "设备静默",
                Remark =  "返回值：{MAP—key=success,value=True/False}",
                Params = new List<EMValueInfo>() { 
                    new EMValueInfo()
                    {
                        Name = "SipAccount", Description = "SIP账号"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "CancelMonitorPhoneNumber",
                Description = "取消监听",
                Remark =  "返回值：无",
                Params = new List<EMValueInfo>() { 
                    new EMValueInfo()
                    {
                        Name = "PhoneNumber", Description = "终端号码"
                    }
                }
            });
             
            #endregion

            // Each caller gets its own list, so modifying it doesn't alter what later calls
            // return.
            return functions;
        }
    }
}
