// Stand-in for the host platform's measurement engines and signal processing: DD (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class DD
    {
        public static string ActiveIFDB { get; set; }
        public static string BurstAttenuationArray { get; set; }
        public static string BurstCenterFreqArray { get; set; }
        public static string BurstGateSourceArray { get; set; }
        public static string BurstLengthArray { get; set; }
        public static string BurstPrefixArray { get; set; }
        public static string BurstSuffixArray { get; set; }
        public static string BurstType { get; set; }
        public static double CaptureOffset { get; set; }
        public static string CenterFrequency { get; set; }
        public static double ChipRate { get; set; }
        public static string ClockAdjust { get; set; }
        public static string CwlanInfoBw { get; set; }
        public static string Descramble { get; set; }
        public static bool ElectricalAttenuationState { get; set; }
        public static double EnforceAutoAtten { get; set; }
        public static string EqFiltLen { get; set; }
        public static string EqFilter { get; set; }
        public static string EqFilterAlpha { get; set; }
        public static string EqTraining { get; set; }
        public static string EvmBurstStateArray { get; set; }
        public static string EvmLowerLimitArray { get; set; }
        public static string EvmUpperLimitArray { get; set; }
        public static bool FartherOffsetEnable { get; set; }
        public static bool IfGainAutoState { get; set; }
        public static bool IfGainState { get; set; }
        public static string InputCoupling { get; set; }
        public static string InternalPreamp { get; set; }
        public static int MaxResultLength { get; set; }
        public static string MeasFilterType { get; set; }
        public static double MeasInterval { get; set; }
        public static string MeasMode { get; set; }
        public static double MeasOffset { get; set; }
        public static double MirrorFreq { get; set; }
        public static bool ModAccuracyOn { get; set; }
        public static string ModFormat { get; set; }
        public static string ModScalerReslutsArray { get; set; }
        public static string OptimizeMixerAutoAttenRange { get; set; }
        public static string PreselAdjust { get; set; }
        public static string RadioDevice { get; set; }
        public static string RadioStd { get; set; }
        public static string RefChannelBandwodth { get; set; }
        public static string RefFilterType { get; set; }
        public static string ResolutionBandwodth { get; set; }
        public static string ResultLengthIn { get; set; }
        public static bool ResultLengthInAuto { get; set; }
        public static string ResultTraceArrayFloat { get; set; }
        public static string SignalInput { get; set; }
        public static int SubCarrierNum { get; set; }
        public static string SubCarrierSel { get; set; }
        public static string SymbolTimeAdjust { get; set; }
        public static bool TXpowerEnable { get; set; }
        public static double TotalAtten { get; set; }
        public static string TrkAmplitude { get; set; }
        public static string TrkPhase { get; set; }
        public static string TrkTiming { get; set; }
        public static string TxOutputBurstStateArray { get; set; }
        public static string TxOutputLimitFailClear { get; set; }
        public static bool TxOutputLimitState { get; set; }
        public static string TxOutputOffsetCStateArray { get; set; }
        public static string TxOutputOffsetDStateArray { get; set; }
        public static string TxOutputOffsetLimitArray { get; set; }
        public static string TxOutputSegStartIndexArray { get; set; }
        public static bool TxOutputSpecOn { get; set; }
        public static bool TxPowerAverageState { get; set; }
        public static string TxPowerBurstStateArray { get; set; }
        public static bool UseMechAttenAuto { get; set; }
        public static string YScaleAutoScale { get; set; }
        public static string YScaleDiv { get; set; }
        public static string YScaleRef { get; set; }
        public static string YScaleRefPos { get; set; }
    }
}
