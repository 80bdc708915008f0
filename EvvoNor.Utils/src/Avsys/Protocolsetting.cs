/*
 * Holds two integer settings that default to zero until assigned.
 */
namespace EvvoNor.Utils.Avsys
{
    public class Protocolsetting
    {
        public int frameRate { get; set; }
        public int bitRate { get; set; }
    }
}
