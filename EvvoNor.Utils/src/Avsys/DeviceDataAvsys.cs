/*
 * Mutable device record with no logic, nesting one Protocolsetting and a Netsourceprofile list;
 * both stay null until assigned.
 */
using System.Collections.Generic;

namespace EvvoNor.Utils.Avsys
{
    public class DeviceDataAvsys
    {
        public string token { get; set; }
        public string profileDescription { get; set; }
        public string ip { get; set; }
        public string type { get; set; }
        public Protocolsetting protocolSetting { get; set; }
        public List<Netsourceprofile> netSourceProfiles { get; set; }
    }
}
