// Stand-in for the host platform's services: SweepTypeRule (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public class SweepTypeRule
    {
        public static global::BriroDor.Types.AcquisitionTech FastestSweepType(double startFreq, double stopFreq, double rbw, double vbw, int points, global::BriroDor.Types.Detector detector, global::Agilent.Physics.GateMethod gateMethod, bool gateState, double gateDelay, global::BriroDor.Types.GateControl gateControl, global::Agilent.Physics.LOMode loMode, int chunks, global::BriroDor.Types.PhaseNoiseOpt phaseNoiseOpt, global::BriroDor.GPSA.Rules.SweepTimeRule sweepTimeRule, out double sweepTime, bool useRFPreselector, global::BriroDor.Types.RFPreselBandLock bandLock, global::BriroDor.Types.RFSignalInput signalInput, global::BriroDor.Types.RfInputPort inputPort, global::Agilent.SAPhysics.ExternalMixing.MixerSetup mixerSetup, global::BriroDor.Types.LOTechnology loTech, bool usePreselector, global::BriroDor.InstInterfaces.ChirpSweepParams chirp) { sweepTime = default; return default; }
        public static global::BriroDor.Types.AcquisitionTech OptimalSweepType(double span, double sweepTime, double rbw, global::BriroDor.GPSA.RbwShape rbwShape, global::BriroDor.Types.Detector detector) => default;
        public static global::BriroDor.Types.AcquisitionTech OptimalSweepType(double span, double sweepTime, double rbw, global::BriroDor.GPSA.RbwShape rbwShape, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTypeAutoRule autoRule) => default;
        public static global::BriroDor.Types.AcquisitionTech OptimalSweepType(double span, double sweepTime, double rbw, global::BriroDor.GPSA.RbwShape rbwShape, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTypeAutoRule autoRule, bool a6) => default;
        public static global::BriroDor.Types.AcquisitionTech OptimalSweepType(double span, double sweepTime, double rbw, object rbwShape, object detector, global::BriroDor.GPSA.SwpTypeAutoRule autoRule, bool a6) => default;
    }
}
