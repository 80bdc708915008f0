// Stand-in for GalleLix.Common.DevolopClass.AppEntityBLL (outside library, not served on NuGet): the file store
// (FileDirectory: where a stored file with a given ID lives, in a category folder) and the deep copy of entities.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace GalleLix.Common.DevolopClass
{
    public class AppEntityBLL
    {
        private static readonly AppEntityBLL instance = new AppEntityBLL();

        public static AppEntityBLL Instance
        {
            get { return instance; }
        }

        private string fileRoot = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FileStore");

        /// <summary>
        /// Root of the file store; each category is a sub folder, each stored file is named by its ID (any extension).
        /// </summary>
        public string FileRoot
        {
            get { return fileRoot; }
            set { fileRoot = value; }
        }

        /// <summary>
        /// Full path of the stored file with this ID in the category folder, or null when it is not stored.
        /// </summary>
        public string FileDirectory(string fileId, string category)
        {
            string folder = Path.Combine(fileRoot, category);
            if (string.IsNullOrEmpty(fileId) || !Directory.Exists(folder))
            {
                return null;
            }
            return Directory.GetFiles(folder)
                .FirstOrDefault(f => string.Equals(Path.GetFileName(f), fileId, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(f), fileId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Deep copy through a JSON round trip of the object's saved members.
        /// </summary>
        public T ClassDeepCopy2<T>(T obj)
        {
            if (obj == null)
            {
                return default(T);
            }
            JsonSerializerSettings settings = new JsonSerializerSettings() { ObjectCreationHandling = ObjectCreationHandling.Replace };
            string json = JsonConvert.SerializeObject(obj, settings);
            return (T)JsonConvert.DeserializeObject(json, obj.GetType(), settings);
        }
    }
}
