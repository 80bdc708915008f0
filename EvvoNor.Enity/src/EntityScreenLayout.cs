/*
 * Two plain data holders: a screen layout entry pairing a name with a screen ID, kept in a static
 * All collection that Init refills, and a user record of string fields.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 主机配置
    /// </summary>
    public class EntityScreenLayout
    {
        public static ObservableCollection<EntityScreenLayout> All = new ObservableCollection<EntityScreenLayout>();

        /// <summary>
        /// Clears All before copying, so passing All itself leaves it empty.
        /// </summary>
        public static void Init(ObservableCollection<EntityScreenLayout> list)
        {
            All.Clear();
            foreach (var item in list)
            {
                All.Add(item);
            }
        }

        /// <summary>
        /// 目录或员工名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 员工或目录屏幕ID
        /// </summary>
        public string ScreenID
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Only auto-properties with no logic; every field, including Role and Sex, is a free string.
    /// </summary>
    public class EmUser
    {
        public string Id
        {
            get; set;
        }
        public string Phone
        {
            get; set;
        }
        public string Email
        {
            get; set;
        }
        public string Fullname
        {
            get; set;
        }
        public string Sex
        {
            get; set;
        }
        public string Password
        {
            get; set;
        }
        public string Role
        {
            get; set;
        }
    }
}
