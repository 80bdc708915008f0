/*
 * Client record holding an ID, a project ID, a name and a UI size, plus a static All collection
 * that Init replaces.
 */
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    public class EnityClient
    {
        public static ObservableCollection<EnityClient> All = new ObservableCollection<EnityClient>();

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="list"></param>
        public static void Init(ObservableCollection<EnityClient> list)
        {
            // Replaces the reference rather than copying items, so code still holding the old
            // collection no longer sees what is in All.
            All = list;
        }

        /// <summary>
        /// 主键
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        ///项目ID
        /// </summary>
        public string ProjectId { get; set; }
        /// <summary>
        /// 客户端名称
        /// </summary>
        public string Name { get; set; }
       /// <summary>
       /// Width and height are plain integers with no range checks.
       /// </summary>
       public int UIWidth { get; set; }
       public int UIHeight { get; set; }



    }
}
