// Stand-in for the host platform's services: SweepTypeRule (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public class SweepTypeRule
    {
        public static global::BriroDor.Types.AcquisitionTech FastestSweepType(double a0, double a1, double a2, double a3, int a4, global::BriroDor.Types.Detector a5, global::Agilent.Physics.GateMethod a6, bool a7, double a8, global::BriroDor.Types.GateControl a9, global::Agilent.Physics.LOMode a10, int a11, global::BriroDor.Types.PhaseNoiseOpt a12, global::BriroDor.GPSA.Rules.SweepTimeRule a13, out double a14, bool a15, global::BriroDor.Types.RFPreselBandLock a16, global::BriroDor.Types.RFSignalInput a17, global::BriroDor.Types.RfInputPort a18, global::Agilent.SAPhysics.ExternalMixing.MixerSetup a19, global::BriroDor.Types.LOTechnology a20, bool a21, global::BriroDor.InstInterfaces.ChirpSweepParams a22) { a14 = default; return default; }
        public static global::BriroDor.Types.AcquisitionTech OptimalSweepType(double span, double sweepTime, double rbw, global::BriroDor.GPSA.RbwShape rbwShape, global::BriroDor.Types.Detector detector) => default;
        public static global::BriroDor.Types.AcquisitionTech OptimalSweepType(double span, double sweepTime, double rbw, global::BriroDor.GPSA.RbwShape rbwShape, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTypeAutoRule autoRule) => default;
        public static global::BriroDor.Types.AcquisitionTech OptimalSweepType(double a0, double a1, double a2, global::BriroDor.GPSA.RbwShape a3, global::BriroDor.Types.Detector a4, global::BriroDor.GPSA.SwpTypeAutoRule a5, bool a6) => default;
        public static global::BriroDor.Types.AcquisitionTech OptimalSweepType(double a0, double a1, double a2, object a3, object a4, global::BriroDor.GPSA.SwpTypeAutoRule a5, bool a6) => default;
    }
}
