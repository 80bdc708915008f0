using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace EvvoNor.Utils
{
    /// <summary>
    /// 图标文件读取
    /// </summary>
    public static class ImageIconUtils
    {
        /// <summary>
        /// 把图标文件读进内存（读完即放开文件）；不是可读的图片时返回 null
        /// </summary>
        public static BitmapImage ReadBitmapIconUseless(string fileName)
        {
            try
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not held open
                // afterwards and decode errors occur inside the try.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = new Uri(Path.GetFullPath(fileName));
                image.EndInit();
                // Frozen so the image can be used from other threads.
                image.Freeze();
                return image;
            }
            catch (Exception)
            {
                // Missing files, bad paths and undecodable data all end here.
                return null;
            }
        }
    }
}
