/*
 * Mutable data holder of three strings, each null until assigned.
 */
namespace EvvoNor.Utils.Avsys
{
    public class Netsourceprofile
    {
        public string address { get; set; }
        public string slaveAddress { get; set; }
        public string token { get; set; }

    }
}
