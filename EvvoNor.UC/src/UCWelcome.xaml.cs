/*
 * Draws an EntityWelcome on the designer canvas as a text block holding the entity's Name, and
 * reports the entity's position and size through IDesignerUC under the type key "Welcome".
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCWelcome.xaml 的交互逻辑
    /// </summary>
    public partial class UCWelcome : UserControl, IDesignerUC
    {
        private EntityWelcome info;

        public UCWelcome(EntityWelcome info)
        {
            InitializeComponent();
            this.info = info;
            this.Loaded += UCWelcome_Loaded;
        }
        /// <summary>
        /// UCWelcome加载时被调用
        /// </summary>
        private void UCWelcome_Loaded(object sender, RoutedEventArgs e)
        {
            // The text is copied on Loaded, so a later rename shows only after the control is
            // reloaded.
            this.text_welcome.Text = info.Name;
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

        /// <summary>
        /// Position comes from the entity, not from the control's rendered layout.
        /// </summary>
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
            return "Welcome";
        }
        #endregion
    }
}
