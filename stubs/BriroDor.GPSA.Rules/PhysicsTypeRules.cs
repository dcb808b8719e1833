// Stand-in for the host platform's services: PhysicsTypeRules (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public class PhysicsTypeRules
    {
        public static double DeEmphasisToTime(global::BriroDor.Types.Deemphasis deemphasis) => default;
        // The FFT window length of a real-time RBW choice: BW6, BW5 and BW4 take 32, 64 and 128 points (as the code
        // says), each narrower choice twice the one before; the others the whole 1024-point window.
        public static int MapUIBwToWindowLength(global::BriroDor.Types.RtsaBWType bwType)
        {
            switch (bwType)
            {
                case global::BriroDor.Types.RtsaBWType.BW6: return 32;
                case global::BriroDor.Types.RtsaBWType.BW5: return 64;
                case global::BriroDor.Types.RtsaBWType.BW4: return 128;
                case global::BriroDor.Types.RtsaBWType.BW3: return 256;
                case global::BriroDor.Types.RtsaBWType.BW2: return 512;
                default: return 1024;
            }
        }
        public static global::BriroDor.Dsp.FftWindow MapUItoCommonFftWindow(global::BriroDor.Types.RtsaFilterType filterType) => default;
        public static global::BriroDor.Utils.FFTWindowType MapUItoPhysicsType(global::BriroDor.Types.RtsaFilterType filterType) => default;
        public static global::BriroDor.Types.TriggerSource ToPhysics(global::BriroDor.Types.TriggerSource triggerSource) => triggerSource;
        public static global::BriroDor.Types.TriggerSource ToPhysics(global::BriroDor.Types.FmtMaskTrigCriteria criteria) => default;
        public static global::BriroDor.Types.TriggerSource ToPhysics(global::Keysight.SA.Data.FmtTriggerMask mask) => default;
        public static global::Agilent.Physics.RFPresel_CalPathEnum ToPhysics(global::BriroDor.Types.RfPreselCalibratorType calPath) => default;
        public static global::Keysight.Physics.ImageProtectMode ToPhysics(global::Keysight.SA.Data.SWPreselectionEnum swPreselection, bool swPreselectionAuto)
        {
            if (swPreselectionAuto || swPreselection == global::Keysight.SA.Data.SWPreselectionEnum.Auto) return global::Keysight.Physics.ImageProtectMode.AutoSegment;
            switch (swPreselection)
            {
                case global::Keysight.SA.Data.SWPreselectionEnum.Off: return global::Keysight.Physics.ImageProtectMode.Off;
                case global::Keysight.SA.Data.SWPreselectionEnum.OffPreselectorOff: return global::Keysight.Physics.ImageProtectMode.PreselectNone;
                default: return global::Keysight.Physics.ImageProtectMode.MicrowaveMixerRange;
            }
        }
    }
}
