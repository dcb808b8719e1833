// Stand-in for the host platform's measurement engines and signal processing: GsmDefs (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class GsmDefs
    {
        public static double GetHighestFreqInTxBand(BriroDor.Types.GsmRadioBand radioBand) { return default; }
        public static System.Collections.Generic.List<double> GetInterModFreqList(int numOfActiveCarrier, int order, System.Collections.Generic.List<double> activeCarrierFreqList, double max, double min) { return default; }
        public static double GetLowestFreqInTxBand(BriroDor.Types.GsmRadioBand radioBand) { return default; }
        // The GSM symbol time (48/13 us; the higher symbol rate's is 1.2 times shorter) and the useful part and tail
        // bits of a burst: 147 symbols and 3 (normal), 87 and 8 (access), 169 and 4 (higher symbol rate).
        const double SymbolTime = 48e-6 / 13;
        public static double GetTailbitsTimeFromBurstMode(BriroDor.Types.GsmBurstMode burstMode) => Has(burstMode, BriroDor.Types.GsmBurstMode.Access) ? 8 * SymbolTime : Has(burstMode, BriroDor.Types.GsmBurstMode.Hsr) ? 4 * SymbolTime / 1.2 : 3 * SymbolTime;
        public static double GetUsefulTimeFromBurstMode(BriroDor.Types.GsmBurstMode burstMode) => Has(burstMode, BriroDor.Types.GsmBurstMode.Access) ? 87 * SymbolTime : Has(burstMode, BriroDor.Types.GsmBurstMode.Hsr) ? 169 * SymbolTime / 1.2 : 147 * SymbolTime;
        static bool Has(BriroDor.Types.GsmBurstMode mode, BriroDor.Types.GsmBurstMode flag) => (mode & flag) == flag;
        public static bool IsMultiCarrier(object btsClass, object numOfCarriers) { return default; }
        public static bool IsSingleCarrier(object btsClass, object numOfCarriers) { return default; }
        public static double TranslateToModScheme(BriroDor.Types.GsmBurstMode burstMode) { return default; }
        // The useful burst width and its tolerance by burst type, in the order of the stand-in GsmBurstType (None, Normal,
        // Access): a normal burst where none is given, the access burst's 87 symbols.
        public static BurstTime[] BurstTimes { get; set; } =
        {
            new BurstTime { Time = 147 * SymbolTime, Tolerance = SymbolTime },
            new BurstTime { Time = 147 * SymbolTime, Tolerance = SymbolTime },
            new BurstTime { Time = 87 * SymbolTime, Tolerance = SymbolTime },
        };
        public struct BurstTime { public double Time; public double Tolerance; }
    }
}
