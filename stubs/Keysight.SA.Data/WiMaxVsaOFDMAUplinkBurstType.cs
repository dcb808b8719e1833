// Stand-in for the host platform's data model: WiMaxVsaOFDMAUplinkBurstType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    /// <summary>
    /// Uplink burst kinds, numbered from zero in declaration order.
    /// </summary>
    public enum WiMaxVsaOFDMAUplinkBurstType
    {
        Ack,
        Bw,
        NetworkSearch,
        Rangingordata,
        WiMAXVsaOFDMAUlBurstTypeData,
        WiMaxVsaOFDMAUplinkBurstNone,
        WiMaxVsaOFDMAUplinkBurstTypeCDMA,
        WiMaxVsaOFDMAUplinkBurstTypeFFB,
        WiMaxVsaOFDMAUplinkBurstTypeNormal,
        WiMaxVsaOFDMAUplinkBurstTypePAPR,
    }
}
