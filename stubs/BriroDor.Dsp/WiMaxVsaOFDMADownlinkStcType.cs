// Stand-in for the host platform's measurement engines and signal processing: WiMaxVsaOFDMADownlinkStcType (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public enum WiMaxVsaOFDMADownlinkStcType
    {
        WiMaxVsaOFDMADownlinkStcNone,
        WiMaxVsaOFDMADownlinkZoneStcTypeNone,
        WiMaxVsaOFDMADownlinkZoneStcTypeStc2,
        WiMaxVsaOFDMADownlinkZoneStcTypeStc3,
        WiMaxVsaOFDMADownlinkZoneStcTypeStc4,
        WiMaxVsaOFDMADownlinkZoneStcFHDC2,
        UseAllSubchannels,
    }
}
