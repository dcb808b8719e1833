// Stand-in for the host platform's measurement engines and signal processing: DD (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class DD
    {
        public static object ActiveIFDB { get; set; }
        public static string BurstAttenuationArray { get; set; }
        public static string BurstCenterFreqArray { get; set; }
        public static string BurstGateSourceArray { get; set; }
        public static string BurstLengthArray { get; set; }
        public static string BurstPrefixArray { get; set; }
        public static string BurstSuffixArray { get; set; }
        public static object BurstType { get; set; }
        public static double CaptureOffset { get; set; }
        public static string CenterFrequency { get; set; }
        public static double ChipRate { get; set; }
        public static object ClockAdjust { get; set; }
        public static object CwlanInfoBw { get; set; }
        public static object Descramble { get; set; }
        public static bool ElectricalAttenuationState { get; set; }
        public static double EnforceAutoAtten { get; set; }
        public static object EqFiltLen { get; set; }
        public static object EqFilter { get; set; }
        public static object EqFilterAlpha { get; set; }
        public static object EqTraining { get; set; }
        public static string EvmBurstStateArray { get; set; }
        public static string EvmLowerLimitArray { get; set; }
        public static string EvmUpperLimitArray { get; set; }
        public static bool FartherOffsetEnable { get; set; }
        public static bool IfGainAutoState { get; set; }
        public static bool IfGainState { get; set; }
        public static object InputCoupling { get; set; }
        public static object InternalPreamp { get; set; }
        public static int MaxResultLength { get; set; }
        public static object MeasFilterType { get; set; }
        public static double MeasInterval { get; set; }
        public static object MeasMode { get; set; }
        public static double MeasOffset { get; set; }
        public static double MirrorFreq { get; set; }
        public static bool ModAccuracyOn { get; set; }
        public static object ModFormat { get; set; }
        public static object ModScalerReslutsArray { get; set; }
        public static object OptimizeMixerAutoAttenRange { get; set; }
        public static object PreselAdjust { get; set; }
        public static string RadioDevice { get; set; }
        public static object RadioStd { get; set; }
        public static object RefChannelBandwodth { get; set; }
        public static object RefFilterType { get; set; }
        public static object ResolutionBandwodth { get; set; }
        public static object ResultLengthIn { get; set; }
        public static bool ResultLengthInAuto { get; set; }
        public static object ResultTraceArrayFloat { get; set; }
        public static object SignalInput { get; set; }
        public static int SubCarrierNum { get; set; }
        public static object SubCarrierSel { get; set; }
        public static object SymbolTimeAdjust { get; set; }
        public static bool TXpowerEnable { get; set; }
        public static double TotalAtten { get; set; }
        public static object TrkAmplitude { get; set; }
        public static object TrkPhase { get; set; }
        public static object TrkTiming { get; set; }
        public static object TxOutputBurstStateArray { get; set; }
        public static object TxOutputLimitFailClear { get; set; }
        public static bool TxOutputLimitState { get; set; }
        public static object TxOutputOffsetCStateArray { get; set; }
        public static object TxOutputOffsetDStateArray { get; set; }
        public static string TxOutputOffsetLimitArray { get; set; }
        public static object TxOutputSegStartIndexArray { get; set; }
        public static bool TxOutputSpecOn { get; set; }
        public static bool TxPowerAverageState { get; set; }
        public static object TxPowerBurstStateArray { get; set; }
        public static bool UseMechAttenAuto { get; set; }
        public static object YScaleAutoScale { get; set; }
        public static object YScaleDiv { get; set; }
        public static object YScaleRef { get; set; }
        public static object YScaleRefPos { get; set; }
    }
}
