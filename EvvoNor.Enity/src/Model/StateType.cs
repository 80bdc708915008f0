/*
 * Lists the monitored state kinds, such as network, CPU, disk and online status.
 */
using EvvoNor.Enity.Attributes;
using System;

namespace EvvoNor.Enity.Model
{
    public enum StateType
    {
        Network=0,
        Cpu,
        Disk,
        Memory,
        Process,
        Unknown,
        State,//设备在线状态
    }
}
