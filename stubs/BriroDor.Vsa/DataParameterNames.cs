// Stand-in for the host platform's VSA engine: DataParameterNames (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class DataParameterNames
    {
        public const string ActualSampleInterval = "ActualSampleInterval";
        public const string CorrelationWindowType = "CorrelationWindowType";
        public const string CurrentPosition = "CurrentPosition";
        public const string DemodPulseAcqExtraSmp = "DemodPulseAcqExtraSmp";
        public const string DemodPulseAmplDomain = "DemodPulseAmplDomain";
        public const string DemodPulseDetectionThreshRef = "DemodPulseDetectionThreshRef";
        public const string DemodPulsePulseToPulseAnalRef = "DemodPulsePulseToPulseAnalRef";
        public const string DemodPulseSpecWnd = "DemodPulseSpecWnd";
        public const string DemodPulseTimeStartReportMode = "DemodPulseTimeStartReportMode";
        public const string DemodPulseTopBaseCalcMethod = "DemodPulseTopBaseCalcMethod";
        public const string DetectedEmitterIdTraces = "DetectedEmitterIdTraces";
        public const string FirstPulseTimeOffsetFromTrigger = "FirstPulseTimeOffsetFromTrigger";
        public const string IsBarkerPhaseAssumed = "IsBarkerPhaseAssumed";
        public const string IsBpskAssumed = "IsBpskAssumed";
        public const string IsContinuousWaveAssumed = "IsContinuousWaveAssumed";
        public const string IsFrankCodeAssumed = "IsFrankCodeAssumed";
        public const string IsLinearFMAssumed = "IsLinearFMAssumed";
        public const string IsP1CodeAssumed = "IsP1CodeAssumed";
        public const string IsP2CodeAssumed = "IsP2CodeAssumed";
        public const string IsP3CodeAssumed = "IsP3CodeAssumed";
        public const string IsP4CodeAssumed = "IsP4CodeAssumed";
        public const string IsQpskAssumed = "IsQpskAssumed";
        public const string IsTriangularFMAssumed = "IsTriangularFMAssumed";
        public const string PlaybackStart = "PlaybackStart";
        public const string PlaybackStop = "PlaybackStop";
        public const string ScoringStartPulseNumber = "ScoringStartPulseNumber";
        public const string ScoringStopPulseNumber = "ScoringStopPulseNumber";
        public const string SegmentStartSample = "SegmentStartSample";
        public const string SegmentStartTime = "SegmentStartTime";
        public const string StartPulseNumber = "StartPulseNumber";
        public const string StopPulseNumber = "StopPulseNumber";
        public const string WindowLength = "WindowLength";
    }
}
