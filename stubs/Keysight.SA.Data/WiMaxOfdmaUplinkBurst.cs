// Stand-in for the host platform's data model: WiMaxOfdmaUplinkBurst (Keysight.SA.Data), a burst of
// an uplink zone, with its pilot pattern and space-time coding mode.
namespace Keysight.SA.Data
{
    public class WiMaxOfdmaUplinkBurst : WiMaxOfdmaBurst
    {
        public global::Keysight.SA.Data.WiMAXVSAOFDMAUplinkPilotPattern PilotPattern { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMAUplinkBurstStcMode StcMode { get; set; }
    }
}
