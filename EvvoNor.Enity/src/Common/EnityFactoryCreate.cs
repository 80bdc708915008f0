/*
 * Maps entity names to entity types and creates instances by name. The map is built once, on first
 * use. Each concrete EnityControlInfo type in this assembly is instantiated to read its EnityName
 * and is paired with the type whose full name is its own minus the trailing "Info".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 按实体名称创建实体:名称取自各EnityControlInfo子类的EnityName
    /// </summary>
    public static class EnityFactory
    {
        private static Dictionary<string, Type> enityTypes;

        /// <summary>
        /// 创建名称对应的新实体(只调用无参构造,不做拖放初始化);名称未登记时返回null
        /// </summary>
        public static object Create(string enityName)
        {
            Type type;
            // A null or unregistered name returns null; the entity type needs a public
            // parameterless constructor.
            if (enityName != null && EnityTypes.TryGetValue(enityName, out type))
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        private static Dictionary<string, Type> EnityTypes
        {
            get
            {
                if (enityTypes == null)
                {
                    Dictionary<string, Type> dic = new Dictionary<string, Type>();
                    Type[] types = typeof(EnityFactory).Assembly.GetTypes();
                    foreach (Type infoType in types.Where(t => typeof(EnityControlInfo).IsAssignableFrom(t) && !t.IsAbstract))
                    {
                        // 实体类名 = 登记类名去掉末尾的"Info"
                        string enityTypeName = infoType.FullName.Substring(0, infoType.FullName.Length - "Info".Length);
                        // For example, EvvoNor.Enity.EnityPreplanListInfo pairs with
                        // EvvoNor.Enity.EnityPreplanList; an info type without such a partner is
                        // skipped.
                        Type enityType = types.FirstOrDefault(t => t.FullName == enityTypeName);
                        if (enityType == null)
                        {
                            continue;
                        }
                        EnityControlInfo info = (EnityControlInfo)Activator.CreateInstance(infoType);
                        // When two info types report the same EnityName, the one visited last
                        // wins.
                        dic[info.EnityName] = enityType;
                    }
                    enityTypes = dic;
                }
                return enityTypes;
            }
        }
    }
}
