/*
 * Implements ISignalGenerator as a plain data holder: each member is an auto-implemented public
 * property, and no setter validates or acts on its value.
 */
using System;
using System.Collections.Generic;
using ASAM.HILAPI.Interfaces.MAPort.Stimulus;

namespace HILAPI.torneTec.MAPort.Stimulus
{
    public class SignalGenerator : ISignalGenerator
    {
        public String DeviceConnectionID { get; set; }
        public Dictionary<string, string> MemberApp2PlatformID { get; set; }
        public string[] MPDeviceIDs { get; set; }
        public bool IsMPMember { get; set; }
        public bool IsSCALEXIO { get; set; }
    }
}
