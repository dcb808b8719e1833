// Stand-in for the host platform's data model: WiMaxVsaOFDMAUplinkBurstStcMode (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMAUplinkBurstStcMode
    {
        WiMaxVsaOFDMAUplinkBurstStcDefault,
        WiMaxVsaOFDMAUplinkBurstStcModeNone,
        WiMaxVsaOFDMAUplinkBurstStcModeSM,
        WiMaxVsaOFDMAUplinkBurstStcModeSTTD,
    }
}
