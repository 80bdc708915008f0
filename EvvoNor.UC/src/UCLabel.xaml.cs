/*
 * Displays a label entity in the designer and reports its geometry and the entity itself through
 * IDesignerUC. Text, font size, colour, alignment and font family are copied onto the inner Label
 * on Loaded rather than in the constructor.
 */
using EvvoNor.Contract;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCLabel.xaml 的交互逻辑
    /// </summary>
    public partial class UCLabel : UserControl, IDesignerUC
    {
        EvvoNor.Enity.EnityLable info = null;
        public UCLabel(EvvoNor.Enity.EnityLable enLable)
        {
            InitializeComponent();
            info = enLable;
            this.Loaded += new RoutedEventHandler(UCLabel_Loaded);
            
        }

        void UCLabel_Loaded(object sender, RoutedEventArgs e)
        {
            // Stored text marks line breaks with the two characters backslash and n; these become
            // real newlines, so A\nB shows as two lines.
            this.lab.Content = this.info.Text.Replace("\\n", Environment.NewLine);
            this.lab.FontSize=(double)info.FontSize;
            this.lab.Foreground = info.Foreground;
             switch (this.info.Alignment)
             {
                 case "Left":
                     this.lab.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                     break;
                 case "Center":
                     this.lab.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                     break;
                 case "Right":
                     this.lab.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                     break;
                 // Alignment strings other than Left, Center or Right leave the current alignment
                 // unchanged.
                 default:
                     break;
             }
             // An empty or null Font keeps the current font family.
             if (!string.IsNullOrEmpty(this.info.Font))
                 this.lab.FontFamily = new System.Windows.Media.FontFamily(this.info.Font);
        }

        public double GetHeight()
        {
            return info.Height;
        }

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

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return info.Width;
        }



        public string GetItemType()
        {
            // This is the same string that UCLabelProperty.GetUCName returns.
            return "Lable";
        }
    }
}
