// Stand-in for the host platform's data model: WiMAXVSAOFDMAUplinkPilotPattern (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMAXVSAOFDMAUplinkPilotPattern
    {
        public static global::Keysight.SA.Data.WiMAXVSAOFDMAUplinkPilotPattern WiMAXVSAOFDMAUplinkPilotPatternA { get; set; }
        public static global::Keysight.SA.Data.WiMAXVSAOFDMAUplinkPilotPattern WiMAXVSAOFDMAUplinkPilotPatternB { get; set; }
        public static object WiMaxVsaOFDMAUplinkBurstPilotPatternDefault { get; set; }
    }
}
