// Stand-in for the host platform's data model: WiMaxVsaOFDMAUplinkZoneType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMAUplinkZoneType
    {
        WiMAXVsaOFDMAUlZoneTypePusc,
        WiMaxVsaOFDMAUplinkZoneTypeAMC,
        WiMaxVsaOFDMAUplinkZoneTypeOPUSC,
        WiMaxVsaOFDMAUplinkZoneTypePUSC,
    }
}
