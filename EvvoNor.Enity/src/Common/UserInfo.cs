/*
 * Carries a user's authorization state, server address and authorization code.
 */
using System;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 用户授权信息:授权状态、服务器地址与授权码
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public int authState { get; set; }
        public string IP { get; set; }
        public string keyCode { get; set; }
    }
}
