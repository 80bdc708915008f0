// Stand-in for JYModel.DallModel.Models.SystemDeviceModel (outside library, not served on NuGet): a device model
// row (its kind: DeviceType and the DeviceClassify name Classify); the four tables are text that EvvoNor.Enity.DeviceUtils parses.
namespace JYModel.DallModel.Models
{
    public class SystemDeviceModel
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string DeviceType { get; set; }
        public string Classify { get; set; }
        public string SystemParameter { get; set; }
        public string UserParameter { get; set; }
        public string DeviceInterface { get; set; }
        public string DeviceOperate { get; set; }
    }
}
