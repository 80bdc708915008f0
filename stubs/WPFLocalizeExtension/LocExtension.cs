// Stand-in for WPFLocalizeExtension.Extensions.LocExtension: {lex:Loc key} and LocExtension.GetLocalizedValue<T>(key),
// reading the program's string table through LocalizeDictionary.
using System;
using System.Windows.Markup;
using WPFLocalizeExtension.Engine;

namespace WPFLocalizeExtension.Extensions
{
    [MarkupExtensionReturnType(typeof(object))]
    public class LocExtension : MarkupExtension
    {
        public LocExtension()
        {
        }

        public LocExtension(string key)
        {
            Key = key;
        }

        /// <summary>
        /// 资源键
        /// </summary>
        [ConstructorArgument("key")]
        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // This gives the string once and never updates it, unlike WPFLocalizeExtension, where
            // a {lex:Loc} target follows later culture changes.
            return LocalizeDictionary.Instance.GetString(Key);
        }

        /// <summary>
        /// 按键取本地化值
        /// </summary>
        public static T GetLocalizedValue<T>(string key)
        {
            object value = LocalizeDictionary.Instance.GetString(key);
            if (value is T)
            {
                return (T)value;
            }
            return default(T);
        }
    }
}
