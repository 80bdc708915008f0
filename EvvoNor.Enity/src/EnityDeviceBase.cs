/*
 * Device properties shared by every device, with serial-port defaults of 9600 baud, 8 data bits
 * and 1 stop bit. Setting ControlType loads the device model whose ID matches id from the
 * database. That load rebuilds the system and user parameters, the interfaces and the operations,
 * and can also replace DeviceType and Classify, so id must be set first. The name-based get and
 * set helpers search the system parameters first and the user parameters second. Only IsCore,
 * StateCheckType and ControlType raise PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvvoNor.Contract;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 所有Device通用属性
    /// </summary>
    [Serializable()]
    public class EnityDeviceBase : INotifyPropertyChanged, IDeviceProperty
    {
        private static Dictionary<string, SystemDeviceParameter> propertyParameters = new Dictionary<string, SystemDeviceParameter>();

        /// <summary>
        /// Key used by InitControlType to load the device model. The empty default means nothing is
        /// loaded until an ID is assigned.
        /// </summary>
        protected string id = "";//设备型号对象ID
        private string color = "255,255,255";//颜色
        private string _name = "";//型号名称
       
        /// <summary>
        /// Stored as an int: 0 means not a core device, and any other value reads back as 1.
        /// </summary>
        private int _isCore = 1;//默认为true;0为false
        private int _isUsed = 0;
        private DeviceClassify _classify;//设备分类
        private string _stateCheckType = "";//巡检类型空表示不参与巡检 可选"检设备,查管线".XJ_Device="检设备",XJ_Pipe="查管线",XJ_Light="红绿灯",XJ_InnerBLink="画上的环路"
        private string _deviceType;//设备自定义类别
        private string _controlType;//默认
        private string _dllName;//攻能组件名称
        private string _ip = "";//IP地址
        private string _port = "";//端口号
        private string _baudRate = "9600";//速率
        private string _baudRate_Verify = "无";//校验
        private string _baudRate_Number = "8";//数据位
        private string _baudRate_Stop = "1";//停止位
        private string _pinPrefix = "PIN";
        private string _blinkNumber="0";//闪断次数

        /// <summary>
        /// 系统参数
        /// </summary>
        private List<SystemDeviceParameter> systemParameters;
        /// <summary>
        /// 用户自定义参数
        /// </summary>
        protected List<SystemDeviceParameter> userParameters;

        /// <summary>
        /// 设备内环路输入口
        /// </summary>
        protected List<SystemDeviceInterface> deviceBLinkIn;
        /// <summary>
        /// 设备内环路输出口
        /// </summary>
        protected List<SystemDeviceInterface> deviceBLinkOut;
        /// <summary>
        /// 设备接口属性（除内环路、废弃端子外）
        /// </summary>
        protected List<SystemDeviceInterface> deviceInterfaces;
        /// <summary>
        /// 设备操作方法
        /// </summary>
        protected List<SystemDeviceOperate> deviceOperate;

        /// <summary>
        /// 原返回值类型
        /// </summary>
        public List<FeedBackProperty> FeedBackProperties;
        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }
        /// <summary>
        /// 是否核心设备（电源柱、主机箱，画矩形和多边性不参与检设备
        /// </summary>
        public int IsCore
        {
            // Normalizes the stored value, so 0 reads as 0 and a stored 5 or -1 both read as 1.
            get { if (this._isCore.Equals(0)) { return 0; } else { return 1; } }
            set { this._isCore = value; OnPropertyChanged("IsCore"); }
        }

        /// <summary>
        /// 设备类型,可自定义（用于控制权限掩码等用途）
        /// </summary>
        public DeviceClassify Classify
        {
            get { return _classify; }
            set { this._classify = value; }
        }

        private DeviceClassify GetOldDeviceClassify()
        {
            if (this._isCore == 0 && this.StateCheckType == "XJ_Device")//多边形和光带
                return DeviceClassify.Device_Param_Other;
            else
            {
                if (this.StateCheckType == "XJ_Device")
                    return DeviceClassify.Device_Param_Other;
                if (this.StateCheckType == "" || this.StateCheckType == null)
                    return DeviceClassify.Device_Param_Other;
                if (this.StateCheckType == "XJ_Light")
                    return DeviceClassify.Device_Special_Light;
                if (this.StateCheckType == "XJ_InnerBLink")
                    return DeviceClassify.Device_Special_InnerBLink;

                return DeviceClassify.Device_Other;

            }

        }

        /// <summary>
        /// 巡检检查类型,可通过这个属性来检查当前的设备种类
        /// </summary>
        public string StateCheckType
        {
            get { return _stateCheckType; }
            set { this._stateCheckType = value;
            OnPropertyChanged("StateCheckType");
            }
        }

        /// <summary>
        /// 业务流程设计器使用，标记某些设备是否需要参与业务流程的构建。
        /// </summary>
        public string DeviceType
        {
            get { return this._deviceType; }
            set { this._deviceType = value; }
        }
        /// <summary>
        /// windows控件
        /// </summary>
        public string ControlType
        {
            get { return _controlType; }
            // Changing the control type reloads every parameter list, so parameter values set
            // earlier through these lists are replaced by freshly built ones.
            set { this._controlType = value; OnPropertyChanged("ControlType"); InitControlType(value); }
        }

        public void SetControlType(string controlType)
        {
            // Unlike the ControlType setter, this leaves the stored control type unchanged and
            // raises no event; it only rebuilds the lists. An empty string skips the rebuild.
            if (controlType == "") return;
            InitControlType(controlType);
        }

        /// <summary>
        /// 设备库组件
        /// </summary>
        public string DllName
        {
            get { return this._dllName; }
            set { this._dllName = value; }
        }

        public string IP
        {
            get { return this._ip; }
            set { this._ip = value; }
        }

        public string Port
        {
            get { return this._port; }
            set { this._port = value; }
        }

        public string BaudRate
        {
            get { return this._baudRate; }
            set { this._baudRate = value; }
        }

        public string BaudRate_Verify
        {
            get { return this._baudRate_Verify; }
            set { this._baudRate_Verify = value; }
        }

        public string BaudRate_Number
        {
            get { return this._baudRate_Number; }
            set { this._baudRate_Number = value; }
        }

        public string BaudRate_Stop
        {
            get { return this._baudRate_Stop; }
            set { this._baudRate_Stop = value; }
        }

        public string PinPrefix
        {
            get { return this._pinPrefix; }
            set { this._pinPrefix = value; }
        }

        public string BlinkNumber
        {
            get { return this._blinkNumber; }
            set { this._blinkNumber = value; }
        }

        /// <summary>
        /// 设备系统参数集合
        /// </summary>
        public List<SystemDeviceParameter> SystemParameters
        {
            get { return this.systemParameters; }
            set { this.systemParameters = value; }
        }
        /// <summary>
        /// 设备用户自定义参数集合
        /// </summary>
        public List<SystemDeviceParameter> UserParameters
        {
            get { return this.userParameters; }
            set { this.userParameters = value; }
        }
 
        /// <summary>
        /// 设备可有入口集合
        /// </summary>
        public List<SystemDeviceInterface> DeviceBLinkIn
        {
            get
            {
                List<SystemDeviceInterface> list = null;
                if (deviceInterfaces != null)
                {
                    list = deviceInterfaces.FindAll(pin =>
                    {
                        return true;
                    }); ;
                }
                return list;
            }
        }

        public string Color
        {
            get { return this.color; }
            set { this.color = value; }
        }
            
        /// <summary>
        /// 设备可有出口集合
        /// </summary>
        public List<SystemDeviceInterface> DeviceBLinkOut
        {
            get
            {
                List<SystemDeviceInterface> list = null;
                if (deviceInterfaces != null)
                {
                    list = deviceInterfaces.FindAll(pin =>
                    {
                        return true;
                    }); ;
                }
                return list;
            }
        }

        /// <summary>
        /// 设备可有接口集合
        /// </summary>
        public List<SystemDeviceInterface> DeviceInterfaces
        {
            get { return this.deviceInterfaces; }
            set { this.deviceInterfaces = value; }
        }

        /// <summary>
        /// 设备可有方法集合
        /// </summary>
        public List<SystemDeviceOperate> DeviceOperates
        {
            get { return this.deviceOperate; }
            set { this.deviceOperate = value; }
        }

        /// <summary>
        /// 初始化控件属性名
        /// </summary>
        /// <param name="crlType"></param>
        private void InitControlType(string crlType)
        {

            // The "as" cast gives null when no model is returned or the result is some other type.
            // In that case empty strings are passed to DeviceUtils below, and DeviceType and
            // Classify keep their current values.
            JYModel.DallModel.Models.SystemDeviceModel obj = JYModel.DallModel.DBHelperFactory.DbHelper.LoadModelByID(this.id, typeof(JYModel.DallModel.Models.SystemDeviceModel).FullName) as JYModel.DallModel.Models.SystemDeviceModel;
            //设备的种类随型号而来
            if (obj != null)
            {
                this._deviceType = obj.DeviceType;
                // When the model's Classify text does not parse, TryParse still writes
                // default(DeviceClassify) into the field, so the classification is reset rather
                // than kept.
                Enum.TryParse(obj.Classify, out this._classify);
            }

            //控件变化而基础是不变化的，在此处添加必须也要根据控件类型重新加载

            this.systemParameters = DeviceUtils.GetParameterValue(obj == null ? "" : obj.SystemParameter, true,
                                                                        crlType);
            // Only the system parameters are built with the control type; user parameters,
            // interfaces and operations depend on the model alone.
            this.userParameters = DeviceUtils.GetParameterValue(obj == null ? "" : obj.UserParameter, true);
            this.deviceInterfaces = DeviceUtils.GetDevicePinValue(obj == null ? "" : obj.DeviceInterface);
            this.deviceOperate = DeviceUtils.GetDeviceOperateValue(obj == null ? "" : obj.DeviceOperate);
        }

        #region 新解决方案参数属性

        /// <summary>
        /// The system parameter list is searched first, and the method returns as soon as a match
        /// is found, so a user parameter with the same name is left unchanged. Both lists must be
        /// non-null, which the ControlType setter or the list setters provide. An unknown name
        /// changes nothing.
        /// </summary>
        public void SetSystemProperty(string propertyName,string value)
        {
            SystemDeviceParameter param = this.systemParameters.Find(item =>
            {
                if (item.Name == propertyName)
                    return true;
                return false;
            }
              );
            
            if (param != null)//兼容以前就工程
            {
                param.Value = value;
                return;
            }
            param = this.userParameters.Find(item =>
            {
                if (item.Name == propertyName)
                    return true;
                return false;
            }
                 );
            if (param != null)
            {
                param.Value = value;
            }
        }
        /// <summary>
        /// Returns the system parameter's value if one matches, otherwise the user parameter's,
        /// otherwise null. A null result cannot tell a missing name from a stored null, which is
        /// what SystemPropertyExist is for.
        /// </summary>
        public string GetSystemProperty(string propertyName)
        {
            SystemDeviceParameter param = this.systemParameters.Find(item =>
            {
                if (item.Name == propertyName)
                    return true;
                return false;
            }
              );
            if (param != null)//兼容以前就工程
                return param.Value;

            param = this.userParameters.Find(item =>
            {
                if (item.Name == propertyName)
                    return true;
                return false;
            }
                 );
            if (param != null)
                return param.Value;

            return null;
        }

        /// <summary>
        /// Uses the same search order as GetSystemProperty but reports only whether a match exists,
        /// so it is true even when the stored value is null.
        /// </summary>
        public bool SystemPropertyExist(string propertyName)
        {
            SystemDeviceParameter param = this.systemParameters.Find(item =>
            {
                if (item.Name == propertyName)
                    return true;
                return false;
            }
              );
            if (param != null)//兼容以前就工程
                return true;

            param = this.userParameters.Find(item =>
            {
                if (item.Name == propertyName)
                    return true;
                return false;
            }
                 );
            if (param != null)
                return true;

            return false;
        }
        /// <summary>
        /// Searches only the user parameters, so a system parameter with the same name is never
        /// changed here. An unknown name is ignored.
        /// </summary>
        public void SetUserProperty(string propertyName, string value)
        {
            SystemDeviceParameter param = this.userParameters.Find(item =>
            {
                if (item.Name == propertyName)
                    return true;
                return false;
            }
                 );
            if (param != null)
            {
                param.Value = value;
            }
        }
        #endregion


        #region 相关事件

        /// <summary>
        /// INotifyPropertyChanged成员
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 响应属性修改事件
        /// </summary>
        /// <param name="propertyName">属性名</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Unlike EnityControl's version, the name is not filled in automatically, so every
            // caller must pass it explicitly.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
