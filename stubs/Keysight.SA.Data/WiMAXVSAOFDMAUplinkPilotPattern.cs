// Stand-in for the host platform's data model: WiMAXVSAOFDMAUplinkPilotPattern (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMAXVSAOFDMAUplinkPilotPattern
    {
        WiMAXVSAOFDMAUplinkPilotPatternA,
        WiMAXVSAOFDMAUplinkPilotPatternB,
        WiMaxVsaOFDMAUplinkBurstPilotPatternDefault,
    }
}
