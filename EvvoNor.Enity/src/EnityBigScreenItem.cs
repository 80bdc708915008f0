/*
 * Serializable record that places a device, given by ID and name, at an X and Y position.
 */
using System;

namespace EvvoNor.Enity
{
   [Serializable]
   public class EnityBigScreenItem
    {
        
        public int X { get; set; }
        public int Y { get; set; }
        public string DeviceID { get; set; }
        public string DeviceName { get; set; }
    }
}
