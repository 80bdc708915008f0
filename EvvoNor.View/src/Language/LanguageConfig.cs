/*
 * Serves interface text from the program's string resources through one shared LanguageText. Each
 * of its properties looks up the resource entry named after that property.
 */
using System.Resources;

namespace EvvoNor.Language
{
    /// <summary>
    /// 界面文字，取自程序的字符串表（Properties/Resources.resx）
    /// </summary>
    public static class LanguageConfig
    {
        private static readonly LanguageText language = new LanguageText();

        public static LanguageText Language
        {
            get { return language; }
        }
    }

    /// <summary>
    /// 各界面文字，键名即属性名
    /// </summary>
    public class LanguageText
    {
        /// <summary>
        /// The base name must match the full name of the embedded resource in this assembly; if no
        /// such resource exists, lookups throw MissingManifestResourceException.
        /// </summary>
        private readonly ResourceManager resource = new ResourceManager("EvvoNor.View.Properties.Resources", typeof(LanguageText).Assembly);

        private string Get(string key)
        {
            // GetString resolves for the current UI culture. A key with no entry returns the key
            // itself, so missing text shows up as its key name rather than as null.
            return resource.GetString(key) ?? key;
        }

        /// <summary>
        /// Each property looks its text up again on every read, so a change of UI culture applies
        /// to later reads.
        /// </summary>
        public string UC_MessageTips { get { return Get("UC_MessageTips"); } }
        public string UC_DeviceQuery { get { return Get("UC_DeviceQuery"); } }
        public string UC_DeviceQueryStop { get { return Get("UC_DeviceQueryStop"); } }
        public string UC_DeviceConditionError { get { return Get("UC_DeviceConditionError"); } }
        public string UC_DeviceHandling_Success { get { return Get("UC_DeviceHandling_Success"); } }
        public string UC_DeviceHandling_Failed { get { return Get("UC_DeviceHandling_Failed"); } }
        public string UC_Handling_Success { get { return Get("UC_Handling_Success"); } }
        public string UC_Handling_Failed { get { return Get("UC_Handling_Failed"); } }
        public string UC_Handling_FileSuccess { get { return Get("UC_Handling_FileSuccess"); } }
        public string UC_Handling_NoServices { get { return Get("UC_Handling_NoServices"); } }
        public string UC_Ing_DeviceUploaded { get { return Get("UC_Ing_DeviceUploaded"); } }
        public string UC_Ing_FileUploaded { get { return Get("UC_Ing_FileUploaded"); } }
        public string UC_Ing_ProUploaded { get { return Get("UC_Ing_ProUploaded"); } }
        public string UC_Ing_Upgrade { get { return Get("UC_Ing_Upgrade"); } }
        public string UC_Upgrade_ing { get { return Get("UC_Upgrade_ing"); } }
    }
}
