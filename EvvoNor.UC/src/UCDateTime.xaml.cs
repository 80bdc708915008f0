/*
 * Draws an EntityDateTime on the designer canvas as a text block holding the current time in the
 * entity's format, and reports the entity's position and size through IDesignerUC under the type
 * key "DateTime".
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDateTime.xaml 的交互逻辑
    /// </summary>
    public partial class UCDateTime : UserControl, IDesignerUC
    {
        private EntityDateTime info;
        public UCDateTime(EntityDateTime info)
        {
            InitializeComponent();
            this.info = info;
            this.Loaded += UCDateTime_Loaded;
        }

        private void UCDateTime_Loaded(object sender, RoutedEventArgs e)
        {
            this.text_DateTime.FontSize = info.FontSize;
            // Foreground is stored as a colour string such as "#FF0000" or "Red" and is parsed
            // outside the try block.
            this.text_DateTime.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(info.Foreground));
            try
            {
                // The time is read once per Loaded and is not refreshed afterwards; a bad format
                // shows a message and leaves the text unset.
                this.text_DateTime.Text = System.DateTime.Now.ToString(info.Format);
            }
            catch (Exception)
            {
                MessageBox.Show("时间格式设置异常");
            }
            

        }

        #region IDesignerUC接口实现
        /// <summary>
        /// 返回自身控件高度
        /// </summary>
        public double GetHeight()
        {
            return info.Height;
        }
        /// <summary>
        /// 获取控件的实例对象
        /// </summary>
        public object GetInfo()
        {
            return info;
        }

        public double GetLeft()
        {
            return info.Left;
        }

        public double GetTop()
        {
            return info.Top;
        }
        /// <summary>
        /// 返回自身
        /// </summary>
        public object GetUC()
        {
            return this;
        }
        /// <summary>
        /// 返回自身控件宽度
        /// </summary>
        public double GetWidth()
        {
            return info.Width;
        }
        #endregion

        #region IDesignerUC接口实现,获取UC类型
        public string GetItemType()
        {
            return "DateTime";
        }
        #endregion
    }
}
