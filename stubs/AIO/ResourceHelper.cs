// Stand-in for AIO.Common.ResourceHelper (outside library, not served on NuGet): loads the image a control or
// panel shows from a file path (absolute, or relative to the working or program folder) or a pack URI.
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace AIO.Common
{
    public static class ResourceHelper
    {
        /// <summary>
        /// 按路径取图片；路径为空或文件不存在时返回 null
        /// </summary>
        public static BitmapImage GetImage(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }
            Uri uri;
            if (path.StartsWith("pack:", StringComparison.OrdinalIgnoreCase))
            {
                uri = new Uri(path, UriKind.Absolute);
            }
            else
            {
                string file = path;
                if (!File.Exists(file))
                {
                    file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
                }
                if (!File.Exists(file))
                {
                    return null;
                }
                uri = new Uri(Path.GetFullPath(file), UriKind.Absolute);
            }
            try
            {
                var image = new BitmapImage();
                image.BeginInit();
                // 一次读入内存，不占用文件
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = uri;
                image.EndInit();
                image.Freeze();
                return image;
            }
            catch (IOException)
            {
                // pack URI 指向不存在的资源
                return null;
            }
        }
    }
}
