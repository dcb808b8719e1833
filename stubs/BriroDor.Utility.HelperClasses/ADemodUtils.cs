// Stand-in for the host platform's services: ADemodUtils (BriroDor.Utility.HelperClasses).
namespace BriroDor.Utility.HelperClasses
{
    public class ADemodUtils
    {
        public static void CalcGroupDelay(global::Agilent.Common.MemoryManager.ArraySegmentEx<double> a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<double> a1, double a2, ref double a3) { }
        public static void CalcUnwrapPhaseTrace(global::Agilent.Common.MemoryManager.ArraySegmentEx<double> a0, double a1, double a2, double a3, global::Agilent.Common.MemoryManager.ArraySegmentEx<double> a4) { }
    }
}
