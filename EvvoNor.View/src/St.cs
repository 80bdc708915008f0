/*
 * Writes one operation log line at Info level through MyLog.Log.
 */
using EvvoNor.View.Log;

namespace EvvoNor.View
{
    /// <summary>
    /// 操作日志
    /// </summary>
    public static class St
    {
        /// <summary>
        /// 记一条操作日志：模块、对象类型、操作、内容、分类
        /// </summary>
        public static void LogWriting(string module, string objectType, string operation, string message, string category)
        {
            // For example, ("Flow", "Step", "Delete", "id 3", "UI") gives "[UI] Flow Step Delete:
            // id 3".
            MyLog.Log.Info(string.Format("[{0}] {1} {2} {3}: {4}", category, module, objectType, operation, message));
        }
    }
}
