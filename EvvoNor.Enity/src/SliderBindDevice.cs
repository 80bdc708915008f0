using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 滑条绑定的设备与操作键：设备就是滑条的 Device（按 DevCode 找）
    /// </summary>
    public class SliderBindDevice
    {
        private readonly EnitySlider slider;

        public SliderBindDevice(EnitySlider slider)
        {
            this.slider = slider;
        }

        /// <summary>
        /// 绑定的设备
        /// </summary>
        [JsonIgnore]
        public EnityDevice Device
        {
            get { return slider.Device; }
            set { slider.DevCode = value == null ? null : value.ID; }
        }

        /// <summary>
        /// 绑定设备的类型
        /// </summary>
        public string DevType { get; set; }

        /// <summary>
        /// 设备上可作操作键的对象（按键、旋钮等标注）
        /// </summary>
        public ObservableCollection<object> DeviceOos { get; set; } = new ObservableCollection<object>();

        /// <summary>
        /// 操作技师的按键（OperationMode 为 true 时有效）
        /// </summary>
        public EnityMarked OperationKey { get; set; }

        /// <summary>
        /// 联动的其他对象及其类型
        /// </summary>
        public object OtherObject { get; set; }

        public string OtherObjectType { get; set; }

        /// <summary>
        /// true：滑条由操作键操作
        /// </summary>
        public bool OperationMode { get; set; }
    }
}
