// Stands in for the WCF service that hands out the serial-port settings (GetUartConfig), which can't be
// had: the settings come from the program's settings UartRestSteps and UartRestTime instead.
namespace EvvoNor.Common
{
    /// <summary>
    /// 服务器上的设置
    /// </summary>
    public static class WcfHelper
    {
        /// <summary>
        /// 串口设置（程序设置 UartRestSteps、UartRestTime）；两项都没有设置时为 null
        /// </summary>
        public static UartConfig GetUartConfig()
        {
            int steps = ProgramSettings.GetInt("UartRestSteps", -1);
            int time = ProgramSettings.GetInt("UartRestTime", -1);
            if (steps < 0 && time < 0)
            {
                return null;
            }
            return new UartConfig { A_IntervalTime = steps < 0 ? 0 : steps, S_IntervalTime = time < 0 ? 0 : time };
        }
    }
}
