/*
 * Wraps layout content in a template that lays an orange two-pixel frame over it. The frame is
 * shown or hidden through RenderVisibility, which starts as Hidden.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.View.LayoutEdit.Controls
{
    /// <summary>
    /// 可选中的布局项：RenderVisibility 控制选中框的显示
    /// </summary>
    public class ResizableControl : ContentControl
    {
        public static readonly DependencyProperty RenderVisibilityProperty = DependencyProperty.Register("RenderVisibility", typeof(Visibility), typeof(ResizableControl), new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// One template, built on the first construction, is shared by every instance.
        /// </summary>
        private static ControlTemplate template;

        public ResizableControl()
        {
            // As a local value, this Template takes precedence over a Template set by a style.
            Template = GetTemplate();
        }

        /// <summary>
        /// 选中框是否显示
        /// </summary>
        public Visibility RenderVisibility
        {
            get { return (Visibility)GetValue(RenderVisibilityProperty); }
            set { SetValue(RenderVisibilityProperty, value); }
        }

        /// <summary>
        /// 内容上面叠一个选中框
        /// </summary>
        private static ControlTemplate GetTemplate()
        {
            if (template == null)
            {
                FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));
                // The presenter is added before the border, so the Grid draws the frame on top of
                // the content.
                grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
                FrameworkElementFactory frame = new FrameworkElementFactory(typeof(Border));
                frame.SetValue(Border.BorderBrushProperty, Brushes.Orange);
                frame.SetValue(Border.BorderThicknessProperty, new Thickness(2));
                // TemplateBinding ties the frame's visibility to each control's own
                // RenderVisibility value.
                frame.SetValue(UIElement.VisibilityProperty, new TemplateBindingExtension(RenderVisibilityProperty));
                grid.AppendChild(frame);
                template = new ControlTemplate(typeof(ResizableControl)) { VisualTree = grid };
            }
            return template;
        }
    }
}
