/*
 * Value converter that turns a bound Stream into an ImageSource through Global.Current.LoadImage,
 * passing the converter parameter as the extension string.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.IO;
using EvvoNor.Utils;

namespace EvvoNor.View
{
    /// <summary>
    /// 图片转换
    /// </summary>
    public class FileToImageSource : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var file = value as Stream;
            var ext = parameter as string;


            ImageSource source = null;

            PathEx path = new PathEx();
            // Any exception from loading is swallowed and null is returned, so a failed load or a
            // non-Stream value shows no image instead of breaking the binding.
            try
            {
                source = Global.Current.LoadImage(file, path, ext);

            }
            catch
            {

                

            }
          

            return source;


           
        }

        /// <summary>
        /// One-way only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    
       
        
  }
}
