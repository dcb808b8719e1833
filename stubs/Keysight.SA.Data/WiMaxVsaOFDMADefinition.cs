// Stand-in for the host platform's data model: WiMaxVsaOFDMADefinition (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMADefinition
    {
        ActiveBurstsAllMaps,
        ActiveBurstsMapOverride,
        AllSeparationBursts,
        BMap,
        DsOfdma,
        MAC,
        SingleBurst,
        SingleBurstDsOfdma,
        UsOfdma,
    }
}
