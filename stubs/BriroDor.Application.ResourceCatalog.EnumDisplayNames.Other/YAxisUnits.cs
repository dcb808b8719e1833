// Stand-in for the host platform's services: YAxisUnits (BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other).
namespace BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other
{
    public enum YAxisUnits
    {
        Amps_PerMeter,
        Volts,
        Volts2,
        Volts_PerMeter,
        Watts,
        Watts2,
        Watts2_Volts2,
        Watts_PerHertz,
        dBVolts,
        dBm,
        dBmV,
        dBuV,
        dBuV_PerMeter,
    }
}
