/*
 * Builds the list of decoder devices with their big-screen placement. A weak table keeps one
 * VideoDevice per EnityDevice. Because of this, Rows and Cols survive reloads, while the binding
 * fields are worked out again on each call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 视频设备列表：工程中的解码器，以及它们在大屏上的绑定
    /// </summary>
    public class VideoDeviceList
    {
        /// <summary>
        /// 每台设备只对应一个视频设备对象，布局编辑器改的行列跨度在再次加载时保留
        /// </summary>
        private static readonly ConditionalWeakTable<EnityDevice, VideoDevice> devices = new ConditionalWeakTable<EnityDevice, VideoDevice>();

        /// <summary>
        /// 加载全部视频设备：每台解码器带上绑定它的大屏ID和所在格子（大屏绑定表的 X 列、Y 行），未绑定的大屏ID为空
        /// </summary>
        public static List<VideoDevice> LoadFullDevice()
        {
            List<VideoDevice> list = new List<VideoDevice>();
            // ToList takes a snapshot, so the loop does not enumerate EnityDevice.All directly.
            foreach (EnityDevice item in EnityDevice.All.ToList())
            {
                if (item.Classify != DeviceClassify.Decoder)
                {
                    continue;
                }
                // A device seen for the first time starts at 1 row by 1 column; its entry lasts as
                // long as that EnityDevice is reachable.
                VideoDevice device = devices.GetValue(item, d => new VideoDevice() { Rows = 1, Cols = 1 });
                device.ID = item.ID;
                device.Code = item.Code;
                // These are reset because the reused object still holds the binding from the
                // previous load.
                device.BigID = null;
                device.ClolIndex = 0;
                device.RowIndex = 0;
                foreach (EnityBigScreen screen in EnityBigScreen.All)
                {
                    EnityBigScreenItem bind = screen.BindList.FirstOrDefault(b => b.DeviceID == item.ID);
                    if (bind != null)
                    {
                        device.BigID = screen.ID;
                        device.ClolIndex = bind.X;
                        device.RowIndex = bind.Y;
                        // The first screen in All order with a matching entry wins. For example,
                        // an entry with X=2 and Y=1 sets ClolIndex to 2 and RowIndex to 1.
                        break;
                    }
                }
                list.Add(device);
            }
            return list;
        }
    }
}
