/*
 * Declares enumerations used across the standalone configuration for control commands, I/O port
 * kind and direction, device memory, EtherCAT controller kind and LIN bus coupling.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Belrilor.Can.Contract;

namespace Belrilor.StandaloneConfig
{
    public enum ControlCommand : Int32
    {
        None = 0,
        SwitchApplication = 1,
        SwitchApplicationResponse = 2,
    }

    public enum IoPortType : int
    {
        None = 0,
        Digital = 1,
        Analog = 2,
    }

    public enum IoPortDirection : int
    {
        None = 0,
        Input = 1,
        Output = 2,
    }

    /// <summary>
    /// With no explicit values, RAM is 0 and Flash is 1, so reordering the members changes their
    /// numbers.
    /// </summary>
    public enum DeviceMemory
    {
        RAM,
        Flash,
    }

    public enum EtherCatControllerType : int
    {
        Iem = 0,
        Abcc_Ect = 1,
    }

    public enum LinBusCoupling : int
    {
        Slave,
        Master,
    }
}
