/*
 * Provides one process-wide function table through EnityApp. The table registers its built-in
 * functions in its constructor. GetFunctionInfo hands out copies, so callers can edit them without
 * changing the registered entry.
 */
using System.Collections.Generic;
using EvvoNor.Enity;

namespace EvvoNor.Runtime
{
    public static class EnityApp
    {
        private static readonly EMFunctionManager _emFunctionManager = new EMFunctionManager();

        /// <summary>
        /// 公共函数表
        /// </summary>
        public static EMFunctionManager EMFunctionManager
        {
            get { return _emFunctionManager; }
        }
    }

    /// <summary>
    /// 公共函数表:多个动作源共用的函数,按函数名取
    /// </summary>
    public class EMFunctionManager
    {
        private readonly Dictionary<string, EMFunctionInfo> functions = new Dictionary<string, EMFunctionInfo>();

        public EMFunctionManager()
        {
            Register(new EMFunctionInfo()
            {
                Name = "SetLableText",
                Description = "设置文本",
                Params = new List<EMValueInfo>() { new EMValueInfo() { Name = "Text", Description = "(ST) 显示的文本" } }
            });
        }

        private void Register(EMFunctionInfo function)
        {
            // Assigning through the indexer replaces an entry with the same name instead of
            // throwing.
            functions[function.Name] = function;
        }

        /// <summary>
        /// 取函数的一份副本;owner为使用函数的动作源,可为null。函数名未登记时返回null。
        /// </summary>
        public EMFunctionInfo GetFunctionInfo(string name, object owner)
        {
            EMFunctionInfo function;
            // A null name makes TryGetValue throw ArgumentNullException.
            if (!functions.TryGetValue(name, out function))
            {
                return null;
            }
            // Params becomes a new list that holds the same EMValueInfo objects. Adding parameters
            // to the copy affects only the copy, but editing one of its parameters also changes
            // the registered one.
            return new EMFunctionInfo()
            {
                Name = function.Name,
                Description = function.Description,
                Remark = function.Remark,
                Params = new List<EMValueInfo>(function.Params),
            };
        }
    }
}
