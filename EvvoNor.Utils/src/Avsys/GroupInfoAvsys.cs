/*
 * Holds one group record as plain settable properties with no logic; without JsonProperty
 * attributes, Json.NET uses these lowercase names as keys.
 */
using System.Collections.Concurrent;

namespace EvvoNor.Utils.Avsys
{
    public class GroupInfoAvsys
    {
        /// <summary>
        /// 分组说明
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// 顺序
        /// </summary>
        public int groupSeqNo { get; set; }

        /// <summary>
        /// 风格
        /// </summary>
        public string parentToken { get; set; }

        /// <summary>
        /// Typed string here, whereas SignalInfoAvsys declares profileDescription and parentToken
        /// as object.
        /// </summary>
        public string profileDescription { get; set; }

        public string token { get; set; }
    }
}
