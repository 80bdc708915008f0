/*
 * Shows a web browser item in the designer: it puts the entity's URL into a text box once loaded
 * and reports the entity's stored position and size through IDesignerUC.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using Xceed.Wpf.Toolkit;

namespace EvvoNor.UC
{
    public partial class UCWebBrowser : UserControl, IDesignerUC
    {
        private EnityWebBrowser mEnity;
        /// <summary>
        /// Only the entity constructor stores mEnity and hooks Loaded; this one does neither.
        /// </summary>
        public UCWebBrowser()
        {
            InitializeComponent();
        }

        public UCWebBrowser(EnityWebBrowser info)
        {
            InitializeComponent();
            mEnity = info;
            this.Loaded += new RoutedEventHandler(UCWebBrowser_Loaded);
        }

        void UCWebBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            txtUrl.Text = mEnity.URL; 
        }

        public double GetHeight()
        {
            return  mEnity.Height;
        }

        public object GetInfo()
        {
            return mEnity;
        }

        public double GetLeft()
        {
           return  mEnity.Left;
        }

        public double GetTop()
        {
            return mEnity.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return mEnity.Width;
        }

        /// <summary>
        /// Type key the designer uses for this control.
        /// </summary>
        public string GetItemType()
        {
            return "WebBrowser";
        }
    }
}
