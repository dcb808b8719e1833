// Stand-in for the host platform's services: SweepTimeRule (BriroDor.GPSA.Rules), the swept
// analyzer's sweep time: span over RBW times the narrower of RBW and VBW, times a settling factor,
// kept within the sweep time limits.
namespace BriroDor.GPSA.Rules
{
    public class SweepTimeRule : ISweepTimeRule
    {
        // Settling of the resolution filter: sweep time per (span / bandwidth squared).
        public const double SettlingFactor = 2.0;

        public static double Estimate(double start, double stop, double rbw, double vbw)
        {
            double span = System.Math.Abs(stop - start);
            if (span == 0 || rbw <= 0)
                return MIN_SWEEPTIME_ZEROSPAN;
            double bw = vbw > 0 ? System.Math.Min(rbw, vbw) : rbw;
            double t = SettlingFactor * span / (rbw * bw);
            t = System.Math.Max(t, MIN_SWEEPTIME);
            return MAX_SWEEPTIME > 0 ? System.Math.Min(t, MAX_SWEEPTIME) : t;
        }

        private static double D(object o) { return o == null ? 0 : System.Convert.ToDouble(o); }

        double ISweepTimeRule.CalcSweptAcqSweepTime(double startFreq, double stopFreq, double rbw, double vbw, int points, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule, object a7) { return Estimate(startFreq, stopFreq, rbw, vbw); }
        double ISweepTimeRule.CalcSweptAcqSweepTime(double startFreq, double stopFreq, double rbw, double vbw, int points, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule, object gateMethod, bool gateState, double gateDelay, global::BriroDor.Types.GateControl gateControl, object loMode, bool rfPreselState, object bandLock, object signalInput, object inputPort, object mixerSetup, bool usePreselector, object chirp, object imageProtect, bool ifDithering, bool imageProtection) { return Estimate(startFreq, stopFreq, rbw, vbw); }
        public static double CalcQuantizedSweepTime(double a0, int a1, double a2) => default;
        public static double CalcQuantizedSweepTime(double a0, int a1, double a2, double a3, double a4) => default;
        public double CalcSourceControlMinTime(double span, double rbw, int points, global::Agilent.SAPhysics.CompatibleSource source, double sourceAmptStart, double sourceAmptStop, double sourceFreqStart, double sourceFreqStop, global::Keysight.SA.Data.ExternalSourceTrigger sourceTriggerType, bool usePreselector) => Estimate(0, span, rbw, 0);
        public double CalcSourceControlSweepTime(double span, double rbw, int points, global::Agilent.SAPhysics.CompatibleSource source, double sourceAmptStart, double sourceAmptStop, double sourceFreqStart, double sourceFreqStop, global::Keysight.SA.Data.ExternalSourceTrigger sourceTriggerType, bool usePreselector) => Estimate(0, span, rbw, 0);
        public double CalcSweptAcqSweepTime(double startFreq, double stopFreq, object rbw, object vbw, int points, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule) => Estimate(startFreq, stopFreq, D(rbw), D(vbw));
        public double CalcSweptAcqSweepTime(double startFreq, double stopFreq, object rbw, object vbw, int points, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule, object gateMethod, bool gateState, object gateDelay, global::BriroDor.Types.GateControl gateControl, global::Agilent.Physics.LOMode loMode) => Estimate(startFreq, stopFreq, D(rbw), D(vbw));
        public double CalcSweptAcqSweepTime(double startFreq, double stopFreq, double rbw, double vbw, int points, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule, object gateMethod, bool gateState, double gateDelay, global::BriroDor.Types.GateControl gateControl, object loMode, global::BriroDor.InstInterfaces.ChirpSweepParams chirp) => Estimate(startFreq, stopFreq, rbw, vbw);
        public double CalcSweptAcqSweepTime(double startFreq, double stopFreq, double rbw, double vbw, int points, global::BriroDor.Types.Detector detector, object autoRule, object gateMethod, bool gateState, int gateDelay, object gateControl, object loMode, bool rfPreselState, global::BriroDor.Types.RFPreselBandLock bandLock, global::BriroDor.Types.RFSignalInput signalInput, global::BriroDor.Types.RfInputPort inputPort, global::Agilent.SAPhysics.ExternalMixing.MixerSetup mixerSetup, bool usePreselector) => Estimate(startFreq, stopFreq, rbw, vbw);
        public double CalcSweptAcqSweepTime(double startFreq, double stopFreq, double rbw, double vbw, int points, object detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule, object gateMethod, bool gateState, int gateDelay, object gateControl, object loMode, bool rfPreselState, global::BriroDor.Types.RFPreselBandLock bandLock, global::BriroDor.Types.RFSignalInput signalInput, global::BriroDor.Types.RfInputPort inputPort, global::Agilent.SAPhysics.ExternalMixing.MixerSetup mixerSetup, bool usePreselector) => Estimate(startFreq, stopFreq, rbw, vbw);
        public double CalcSweptAcqSweepTime(double startFreq, double stopFreq, double rbw, double vbw, int points, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule, object gateMethod, bool gateState, double gateDelay, global::BriroDor.Types.GateControl gateControl, global::Agilent.Physics.LOMode loMode, bool rfPreselState, global::BriroDor.Types.RFPreselBandLock bandLock, global::BriroDor.Types.RFSignalInput signalInput, global::BriroDor.Types.RfInputPort inputPort, global::Agilent.SAPhysics.ExternalMixing.MixerSetup mixerSetup, bool usePreselector, global::BriroDor.InstInterfaces.ChirpSweepParams chirp, global::Keysight.Physics.ImageProtectMode imageProtect, bool ifDithering, bool imageProtection) => Estimate(startFreq, stopFreq, rbw, vbw);
        public void CalcSweptAcqSweepTime(global::BriroDor.GPSA.Rules.SweepTimeRule.SweepTimeResult result, double startFreq, double stopFreq, double rbw, double vbw, int points, global::BriroDor.Types.Detector detector, object autoRule, global::Agilent.Physics.GateMethod gateMethod, bool gateState, double gateDelay, global::BriroDor.Types.GateControl gateControl, global::Agilent.Physics.LOMode loMode, bool rfPreselState, global::BriroDor.Types.RFPreselBandLock bandLock, global::BriroDor.Types.RFSignalInput signalInput, global::BriroDor.Types.RfInputPort inputPort, global::Agilent.SAPhysics.ExternalMixing.MixerSetup mixerSetup, bool usePreselector, global::BriroDor.InstInterfaces.ChirpSweepParams chirp, object imageProtect, bool ifDithering, bool imageProtection) { result.SweepTime = result.Estimated = Estimate(startFreq, stopFreq, rbw, vbw); result.EstimatedIsUseful = true; }
        public double CalcTgSweepTime(double sweepTime, double startFreq, double span, double rbw, double vbw, int points, double tgCutOffPoint, double tgOverSweptLimitFreq) => default;
        public static double EstimateFftSweepTime(global::Keysight.SA.Data.FftDirective directive, global::BriroDor.GPSA.SweepParms parms, global::BriroDor.Types.LOTechnology loTech) => default;
        public static double EstimateFftSweepTime(int chunks, double span, double stopFreq, double rbw, double vbw, global::BriroDor.Types.PhaseNoiseOpt phaseNoiseOpt, global::BriroDor.Types.LOTechnology loTech) => default;
        public static double EstimateFftSweepTime(double span, double stopFreq, double rbw, object rbwType, double vbw, int sweepPoints, global::BriroDor.Types.Detector detector, int chunks, bool gateState, double gateLength, object phaseNoiseOpt, global::BriroDor.Types.LOTechnology loTech) => default;
        public static double EstimatedMinimumFftTimePerChunk(double rbw, double vbw) => default;
        public static bool FftManualSweepTimeEnabled() => default;
        public double GetMaxErrdB(global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule) => default;
        public static double GetSTQM(int sweepPoints) => default;
        public global::BriroDor.Types.Detector GetSlowestDetector(bool[] traceUpdate, global::BriroDor.Types.Detector[] detectors, global::BriroDor.GPSA.SwpTimeAutoRule autoRule) => default;
        public static double MAX_SWEEPTIME { get; set; } = 4000;
        public static double MAX_SWEEPTIME_ZEROSPAN { get; set; } = 6000;
        public static double MIN_SWEEPTIME { get; set; } = 1e-3;
        public static double MIN_SWEEPTIME_ZEROSPAN { get; set; } = 1e-6;
        public SweepTimeRule(global::Agilent.Physics.PhysicsRequestFactory physicsFactory, global::BriroDor.Utils.DataSource.LocationType locationType, bool a2) { }
        public SweepTimeRule(global::Agilent.Physics.PhysicsRequestFactory physicsFactory, global::BriroDor.MAC.PhysicsEnums.LocationType locationType, bool a2) { }
        public SweepTimeRule() { }
        public class SweepTimeResult
        {
            public double Estimated { get; set; }
            public bool EstimatedIsUseful { get; set; }
            public double SweepTime { get; set; }
        }
        public double CalcSweptAcqSweepTime(double startFreq, double stopFreq, double rbw, double vbw, int points, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule, global::Agilent.Physics.GateMethod gateMethod, bool gateState, int gateDelay, global::BriroDor.Types.GateControl gateControl, global::Agilent.Physics.LOMode loMode, bool rfPreselState, global::BriroDor.Types.RFPreselBandLock bandLock, global::BriroDor.Types.RFSignalInput signalInput, global::BriroDor.Types.RfInputPort inputPort, global::Agilent.SAPhysics.ExternalMixing.MixerSetup mixerSetup, bool usePreselector) => Estimate(startFreq, stopFreq, rbw, vbw);
    }
}
