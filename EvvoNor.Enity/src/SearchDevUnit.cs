/*
 * Holds one device found by a search: its model, IP, name, UUID and a nested version object;
 * SystemDeviceConfig is declared with no members.
 */
using System;

namespace EvvoNor.Enity
{
    public class SearchDevUnit
    {
        public string Node_model { get; set; }
        public string Node_ip { get; set; }
        public string Node_name { get; set; }
        public string Uuid { get; set; }

        public SLVerion Version { get; set; }

        public class SLVerion
        {
            string software_version;
            string hadware_version;
        }
    }
    public class SystemDeviceConfig
    {
    }
}
