// Stand-in for WPFLocalizeExtension.Engine.LocalizeDictionary: looks keys up in the program's string table
// ("<EntryAssemblyName>.Properties.Resources", i.e. Properties/Resources.resx of the exe), falling back to the key.
using System.Reflection;
using System.Resources;

namespace WPFLocalizeExtension.Engine
{
    /// <summary>
    /// This stub has no Culture property, unlike WPFLocalizeExtension's LocalizeDictionary; lookups
    /// through ResourceManager.GetString follow the thread's current UI culture.
    /// </summary>
    public class LocalizeDictionary
    {
        private static readonly LocalizeDictionary instance = new LocalizeDictionary();
        private ResourceManager resourceManager;
        private bool resourceManagerLoaded;

        public static LocalizeDictionary Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 取键对应的字符串，找不到时返回键本身
        /// </summary>
        public string GetString(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return key;
            }
            ResourceManager manager = GetResourceManager();
            string value = null;
            if (manager != null)
            {
                try
                {
                    value = manager.GetString(key);
                }
                catch (MissingManifestResourceException)
                {
                    value = null;
                }
            }
            return value ?? key;
        }

        private ResourceManager GetResourceManager()
        {
            if (!resourceManagerLoaded)
            {
                resourceManagerLoaded = true;
                Assembly entry = Assembly.GetEntryAssembly();
                if (entry != null)
                {
                    // Only the entry assembly's Properties.Resources is searched here, while
                    // WPFLocalizeExtension can also resolve other assemblies and dictionaries
                    // named in the key.
                    string baseName = entry.GetName().Name + ".Properties.Resources";
                    if (entry.GetManifestResourceInfo(baseName + ".resources") != null)
                    {
                        resourceManager = new ResourceManager(baseName, entry);
                    }
                }
            }
            return resourceManager;
        }
    }
}
