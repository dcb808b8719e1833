// Stand-in for the host platform's services: RtsaRules (BriroDor.MeasUI.Rtsa).
namespace BriroDor.MeasUI.Rtsa
{
    public class RtsaRules
    {
        public static global::Agilent.SAPhysics.RealTimeSA.ActiveResults GetActiveResultsHistogram() => default;
        public static global::Agilent.SAPhysics.RealTimeSA.ActiveResults GetActiveResultsHistogramSpectrogram() => default;
        public static global::Agilent.SAPhysics.RealTimeSA.ActiveResults GetActiveResultsPowergram() => default;
        public static global::Agilent.SAPhysics.RealTimeSA.ActiveResults GetActiveResultsRealtimeSpectrum(object triggerMode) => default;
        public static global::Agilent.SAPhysics.RealTimeSA.ActiveResults GetActiveResultsRtSpectrogramPowergram() => default;
        public static global::Agilent.SAPhysics.RealTimeSA.ActiveResults GetActiveResultsSpectrogram() => default;
        public static global::Agilent.SAPhysics.RealTimeSA.ActiveResults GetActiveResultsSpectrogramPowergram() => default;
    }
}
