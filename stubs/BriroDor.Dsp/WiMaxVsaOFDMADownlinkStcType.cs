// Stand-in for the host platform's measurement engines and signal processing: WiMaxVsaOFDMADownlinkStcType (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public enum WiMaxVsaOFDMADownlinkStcType
    {
        WiMaxVsaOFDMADownlinkStcNone,
        WiMaxVsaOFDMADownlinkZoneStcTypeNone,
        WiMaxVsaOFDMADownlinkZoneStcFHDC2,
        WiMaxVsaOFDMADownlinkZoneStcTypeStc4,
        WiMaxVsaOFDMADownlinkZoneStcTypeStc3,
        WiMaxVsaOFDMADownlinkZoneStcTypeStc2,
        UseAllSubchannels,
    }
}
