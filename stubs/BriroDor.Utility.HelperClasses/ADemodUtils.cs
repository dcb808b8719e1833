// Stand-in for the host platform's services: ADemodUtils (BriroDor.Utility.HelperClasses).
namespace BriroDor.Utility.HelperClasses
{
    public class ADemodUtils
    {
        public static void CalcGroupDelay(global::Agilent.Common.MemoryManager.ArraySegmentEx<double> measUnwrapPhaseTrace, global::Agilent.Common.MemoryManager.ArraySegmentEx<double> refUnwrapPhaseTrace, double fm, ref double groupDelay) { }
        public static void CalcUnwrapPhaseTrace(global::Agilent.Common.MemoryManager.ArraySegmentEx<double> demodTrace, double t, double period, double normalizeFactor, global::Agilent.Common.MemoryManager.ArraySegmentEx<double> unwrapPhaseTrace) { }
    }
}
