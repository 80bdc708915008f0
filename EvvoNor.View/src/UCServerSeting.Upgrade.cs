/*
 * Sends upgrade commands to the devices that were found, passing each target to SendUpgradeCommand
 * through the serverIP field rather than as an argument.
 */
namespace EvvoNor.View
{
    using System.Collections.Generic;
    using System.Linq;

    public partial class UCServerSeting
    {
        /// <summary>
        /// 一体机升级：向搜索到的设备下发所选升级包的升级指令，设备按指令里的路径与大小取升级包
        /// </summary>
        private void UploadAIO()
        {
            // Only the first key is targeted, and First throws if fileNameDic is empty.
            this.serverIP = this.fileNameDic.Keys.First();
            this.SendUpgradeCommand();
        }

        /// <summary>
        /// M1 主控升级：搜索到的各块主控依次下发所选升级包的升级指令
        /// </summary>
        private void UploadM1Bin()
        {
            // The loop runs over a copy of the keys, not the dictionary itself, and serverIP ends
            // on the last key.
            foreach (string ip in new List<string>(this.fileNameDic.Keys))
            {
                this.serverIP = ip;
                this.SendUpgradeCommand();
            }
        }
    }
}
