// Stand-in for the host platform's data model: WiMaxVsaOFDMADownlinkBurstType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMADownlinkBurstType
    {
        DataOrDl,
        Dlmap,
        Fch,
        WiMAXVsaOFDMADlBurstTypeData,
        WiMaxVsaOFDMADownlinkBurstTypeDLMAP,
        WiMaxVsaOFDMADownlinkBurstTypeFCH,
        WiMaxVsaOFDMADownlinkBurstTypeNormal,
    }
}
