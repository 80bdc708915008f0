using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFLocalizeExtension.Engine;

namespace EvvoNor.Common
{
    /// <summary>
    /// 设计器界面文字：按键取程序字符串表里的文字，中文界面用中文字体，其他语言用另一字体
    /// </summary>
    public class DesignerLocalize
    {
        private static readonly DesignerLocalize resxLocalize = new DesignerLocalize();

        public static DesignerLocalize GetResxLocalize()
        {
            return resxLocalize;
        }

        /// <summary>
        /// 把键对应的文字写到 target 的 propertyName 属性（target 没有这个属性时不写）
        /// </summary>
        public void GetLocaleObjectExString(object target, string propertyName, string key)
        {
            // Only public properties are found; a missing or read-only property is silently
            // skipped.
            PropertyInfo info = target.GetType().GetProperty(propertyName);
            if (info != null && info.CanWrite)
            {
                // Written once with the current text; later language changes do not update it.
                info.SetValue(target, LocalizeDictionary.Instance.GetString(key));
            }
        }

        /// <summary>
        /// 键对应的文字，作为按当前语言选了字体的文本元素，用作 propertyName 属性的值
        /// </summary>
        public object GetLocaliseObject(string propertyName, string key, string chineseFont, string otherFont)
        {
            // propertyName is not used; each call builds a new TextBlock, which can sit in only
            // one parent.
            TextBlock text = new TextBlock();
            text.Text = LocalizeDictionary.Instance.GetString(key);
            text.FontFamily = new FontFamily(IsChinese() ? chineseFont : otherFont);
            return text;
        }

        /// <summary>
        /// 提示消息的文字（消息框自带字体，不用字体参数）
        /// </summary>
        public string GetMessageLocaliseObject(string key, string chineseFont, string otherFont)
        {
            return LocalizeDictionary.Instance.GetString(key);
        }

        private static bool IsChinese()
        {
            // Any zh culture counts, e.g. zh-CN and zh-TW; this reads CurrentUICulture, not the
            // LocalizeDictionary culture.
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh";
        }
    }
}
