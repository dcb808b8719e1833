// Stand-in for the host platform's graphs and drawing engine: WiMaxVsaOFDMADownlinkZoneType (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum WiMaxVsaOFDMADownlinkZoneType
    {
        WiMaxVsaOFDMADownlinkZoneTypePUSC,
        WiMaxVsaOFDMADownlinkZoneTypeOFUSC,
        WiMaxVsaOFDMADownlinkZoneTypeFUSC,
        WiMaxVsaOFDMADownlinkZoneTypeAMC,
    }
}
