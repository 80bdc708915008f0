using System;
using EvvoNor.Common;

namespace EvvoNor.View
{
    public static partial class Common
    {
        /// <summary>
        /// 程序所配的硬件平台（程序设置 Platform，没有或认不出时为 X_ALL）
        /// </summary>
        public static PlatformStatus GetPlatform()
        {
            PlatformStatus platform;
            // Enum.TryParse here is case-sensitive and also accepts numeric text, even a number
            // with no named member.
            return Enum.TryParse(ProgramSettings.GetString("Platform", string.Empty), out platform) ? platform : PlatformStatus.X_ALL;
        }
    }
}
