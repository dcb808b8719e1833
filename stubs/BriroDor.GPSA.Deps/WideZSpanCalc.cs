// Stand-in for the host platform's services: WideZSpanCalc (BriroDor.GPSA.Deps).
namespace BriroDor.GPSA.Deps
{
    public class WideZSpanCalc
    {
        public void Dispose() { }
        public double MinSweepTime(double rbw, int points) => default;
        public double Quantize(double centerFrequency, double rbw, double currentValue, int points, global::BriroDor.Types.TriggerSource triggerSource, double a5) => default;
        public WideZSpanCalc(global::Agilent.Physics.PhysicsRequestFactory physicsFactory, global::System.Collections.Hashtable platformDatabase) { }
        public WideZSpanCalc() { }
    }
}
