// Stand-in for the host platform's services: WideZSpanCalc (BriroDor.GPSA.Deps).
namespace BriroDor.GPSA.Deps
{
    public class WideZSpanCalc
    {
        public void Dispose() { }
        public double MinSweepTime(double a0, int a1) => default;
        public double Quantize(double a0, double a1, double a2, int a3, global::BriroDor.Types.TriggerSource a4, double a5) => default;
        public WideZSpanCalc(global::Agilent.Physics.PhysicsRequestFactory a0, global::System.Collections.Hashtable a1) { }
        public WideZSpanCalc() { }
    }
}
