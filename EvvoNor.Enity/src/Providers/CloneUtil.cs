/*
 * Finds a project control by ID in EnityControl.list, optionally limited to windows or to
 * non-windows. The first match wins, and null is returned when nothing matches.
 */
using System.Linq;
using EvvoNor.Enity;

namespace EvvoNor.Clone
{
    public static class Util
    {
        /// <summary>
        /// 按ID取工程中的源实体;listName为"WindowList"时只找窗口,"ControlList"时只找非窗口控件,否则不限
        /// </summary>
        public static EnityControl GetSourceEnity(string id, string listName)
        {
            return EnityControl.list.FirstOrDefault(c => c.ID == id
                && (listName != "WindowList" || c is EnityWindow)
                && (listName != "ControlList" || !(c is EnityWindow)));
        }
    }
}
