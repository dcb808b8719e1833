// Stand-in for the host platform's measurement engines and signal processing: GsmDefs (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class GsmDefs
    {
        public static double GetHighestFreqInTxBand(BriroDor.Types.GsmRadioBand p0) { return default; }
        public static System.Collections.Generic.List<double> GetInterModFreqList(int p0, int p1, System.Collections.Generic.List<double> p2, double p3, double p4) { return default; }
        public static double GetLowestFreqInTxBand(BriroDor.Types.GsmRadioBand p0) { return default; }
        public static double GetTailbitsTimeFromBurstMode(BriroDor.Types.GsmBurstMode p0) { return default; }
        public static double GetUsefulTimeFromBurstMode(BriroDor.Types.GsmBurstMode p0) { return default; }
        public static bool IsMultiCarrier(object p0, object p1) { return default; }
        public static bool IsSingleCarrier(object p0, object p1) { return default; }
        public static double TranslateToModScheme(BriroDor.Types.GsmBurstMode p0) { return default; }
        public static BurstTime[] BurstTimes { get; set; }
        public struct BurstTime { public double Time; public double Tolerance; }
    }
}
