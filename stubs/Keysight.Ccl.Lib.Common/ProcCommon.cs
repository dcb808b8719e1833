// Stand-in for the host platform's command (SCPI) and UI layer: ProcCommon (Keysight.Ccl.Lib.Common).
namespace Keysight.Ccl.Lib.Common
{
    public class ProcCommon
    {
        // The symbol rate of a cdma2000 code channel with the given spreading factor: the 1.2288 Mcps chip rate divided by it.
        public static double GetSymbolRate(int spreadingFactor) { return 1228800.0 / spreadingFactor; }
    }
}
