// Stand-in for the host platform's data model: WiMaxVsaOFDMADefinition (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxVsaOFDMADefinition
    {
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADefinition ActiveBurstsAllMaps { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADefinition ActiveBurstsMapOverride { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADefinition AllSeparationBursts { get; set; }
        public static object BMap { get; set; }
        public static object DsOfdma { get; set; }
        public static object MAC { get; set; }
        public static object SingleBurst { get; set; }
        public static object SingleBurstDsOfdma { get; set; }
        public static object UsOfdma { get; set; }
    }
}
