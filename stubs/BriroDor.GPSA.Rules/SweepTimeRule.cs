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

        double ISweepTimeRule.CalcSweptAcqSweepTime(double a0, double a1, double a2, double a3, int a4, global::BriroDor.Types.Detector a5, global::BriroDor.GPSA.SwpTimeAutoRule a6, object a7) { return Estimate(a0, a1, a2, a3); }
        double ISweepTimeRule.CalcSweptAcqSweepTime(double a0, double a1, double a2, double a3, int a4, global::BriroDor.Types.Detector a5, global::BriroDor.GPSA.SwpTimeAutoRule a6, object a7, bool a8, double a9, global::BriroDor.Types.GateControl a10, object a11, bool a12, object a13, object a14, object a15, object a16, bool a17, object a18, object a19, bool a20, bool a21) { return Estimate(a0, a1, a2, a3); }
        public static double CalcQuantizedSweepTime(double a0, int a1, double a2) => default;
        public static double CalcQuantizedSweepTime(double a0, int a1, double a2, double a3, double a4) => default;
        public double CalcSourceControlMinTime(double a0, double a1, int a2, global::Agilent.SAPhysics.CompatibleSource a3, double a4, double a5, double a6, double a7, global::Keysight.SA.Data.ExternalSourceTrigger a8, bool a9) => Estimate(0, a0, a1, 0);
        public double CalcSourceControlSweepTime(double a0, double a1, int a2, global::Agilent.SAPhysics.CompatibleSource a3, double a4, double a5, double a6, double a7, global::Keysight.SA.Data.ExternalSourceTrigger a8, bool a9) => Estimate(0, a0, a1, 0);
        public double CalcSweptAcqSweepTime(double a0, double a1, object a2, object a3, int a4, global::BriroDor.Types.Detector a5, global::BriroDor.GPSA.SwpTimeAutoRule a6) => Estimate(a0, a1, D(a2), D(a3));
        public double CalcSweptAcqSweepTime(double a0, double a1, object a2, object a3, int a4, global::BriroDor.Types.Detector a5, global::BriroDor.GPSA.SwpTimeAutoRule a6, object a7, bool a8, object a9, global::BriroDor.Types.GateControl a10, global::Agilent.Physics.LOMode a11) => Estimate(a0, a1, D(a2), D(a3));
        public double CalcSweptAcqSweepTime(double a0, double a1, double a2, double a3, int a4, global::BriroDor.Types.Detector a5, global::BriroDor.GPSA.SwpTimeAutoRule a6, object a7, bool a8, double a9, global::BriroDor.Types.GateControl a10, object a11, global::BriroDor.InstInterfaces.ChirpSweepParams a12) => Estimate(a0, a1, a2, a3);
        public double CalcSweptAcqSweepTime(double a0, double a1, double a2, double a3, int a4, global::BriroDor.Types.Detector a5, object a6, object a7, bool a8, int a9, object a10, object a11, bool a12, global::BriroDor.Types.RFPreselBandLock a13, global::BriroDor.Types.RFSignalInput a14, global::BriroDor.Types.RfInputPort a15, global::Agilent.SAPhysics.ExternalMixing.MixerSetup a16, bool a17) => Estimate(a0, a1, a2, a3);
        public double CalcSweptAcqSweepTime(double a0, double a1, double a2, double a3, int a4, object a5, global::BriroDor.GPSA.SwpTimeAutoRule a6, object a7, bool a8, int a9, object a10, object a11, bool a12, global::BriroDor.Types.RFPreselBandLock a13, global::BriroDor.Types.RFSignalInput a14, global::BriroDor.Types.RfInputPort a15, global::Agilent.SAPhysics.ExternalMixing.MixerSetup a16, bool a17) => Estimate(a0, a1, a2, a3);
        public double CalcSweptAcqSweepTime(double a0, double a1, double a2, double a3, int a4, global::BriroDor.Types.Detector a5, global::BriroDor.GPSA.SwpTimeAutoRule a6, object a7, bool a8, double a9, global::BriroDor.Types.GateControl a10, global::Agilent.Physics.LOMode a11, bool a12, global::BriroDor.Types.RFPreselBandLock a13, global::BriroDor.Types.RFSignalInput a14, global::BriroDor.Types.RfInputPort a15, global::Agilent.SAPhysics.ExternalMixing.MixerSetup a16, bool a17, global::BriroDor.InstInterfaces.ChirpSweepParams a18, global::Keysight.Physics.ImageProtectMode a19, bool a20, bool a21) => Estimate(a0, a1, a2, a3);
        public void CalcSweptAcqSweepTime(global::BriroDor.GPSA.Rules.SweepTimeRule.SweepTimeResult a0, double a1, double a2, double a3, double a4, int a5, global::BriroDor.Types.Detector a6, object a7, global::Agilent.Physics.GateMethod a8, bool a9, double a10, global::BriroDor.Types.GateControl a11, global::Agilent.Physics.LOMode a12, bool a13, global::BriroDor.Types.RFPreselBandLock a14, global::BriroDor.Types.RFSignalInput a15, global::BriroDor.Types.RfInputPort a16, global::Agilent.SAPhysics.ExternalMixing.MixerSetup a17, bool a18, global::BriroDor.InstInterfaces.ChirpSweepParams a19, object a20, bool a21, bool a22) { a0.SweepTime = a0.Estimated = Estimate(a1, a2, a3, a4); a0.EstimatedIsUseful = true; }
        public double CalcTgSweepTime(double a0, double a1, double a2, double a3, double a4, int a5, double a6, double a7) => default;
        public static double EstimateFftSweepTime(global::Keysight.SA.Data.FftDirective a0, global::BriroDor.GPSA.SweepParms a1, global::BriroDor.Types.LOTechnology a2) => default;
        public static double EstimateFftSweepTime(int a0, double a1, double a2, double a3, double a4, global::BriroDor.Types.PhaseNoiseOpt a5, global::BriroDor.Types.LOTechnology a6) => default;
        public static double EstimateFftSweepTime(double a0, double a1, double a2, object a3, double a4, int a5, global::BriroDor.Types.Detector a6, int a7, bool a8, double a9, object a10, global::BriroDor.Types.LOTechnology a11) => default;
        public static double EstimatedMinimumFftTimePerChunk(double rbw, double vbw) => default;
        public static bool FftManualSweepTimeEnabled() => default;
        public double GetMaxErrdB(global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule) => default;
        public static double GetSTQM(int sweepPoints) => default;
        public global::BriroDor.Types.Detector GetSlowestDetector(bool[] traceUpdate, global::BriroDor.Types.Detector[] detectors, global::BriroDor.GPSA.SwpTimeAutoRule autoRule) => default;
        public static double MAX_SWEEPTIME { get; set; } = 4000;
        public static double MAX_SWEEPTIME_ZEROSPAN { get; set; } = 6000;
        public static double MIN_SWEEPTIME { get; set; } = 1e-3;
        public static double MIN_SWEEPTIME_ZEROSPAN { get; set; } = 1e-6;
        public SweepTimeRule(global::Agilent.Physics.PhysicsRequestFactory a0, global::BriroDor.Utils.DataSource.LocationType a1, bool a2) { }
        public SweepTimeRule(global::Agilent.Physics.PhysicsRequestFactory a0, global::BriroDor.MAC.PhysicsEnums.LocationType a1, bool a2) { }
        public SweepTimeRule() { }
        public class SweepTimeResult
        {
            public double Estimated { get; set; }
            public bool EstimatedIsUseful { get; set; }
            public double SweepTime { get; set; }
        }
        public double CalcSweptAcqSweepTime(double a0, double a1, double a2, double a3, int a4, global::BriroDor.Types.Detector a5, global::BriroDor.GPSA.SwpTimeAutoRule a6, global::Agilent.Physics.GateMethod a7, bool a8, int a9, global::BriroDor.Types.GateControl a10, global::Agilent.Physics.LOMode a11, bool a12, global::BriroDor.Types.RFPreselBandLock a13, global::BriroDor.Types.RFSignalInput a14, global::BriroDor.Types.RfInputPort a15, global::Agilent.SAPhysics.ExternalMixing.MixerSetup a16, bool a17) => Estimate(a0, a1, a2, a3);
    }
}
