// Stand-in for the host platform's data model: SaSweepMethodStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SaSweepMethodStrings
    {
        public const string CFDepInfo = "CFDepInfo";
        public const string CenterFreqDepInfo = "CenterFreqDepInfo";
        public const string DetectorDepInfo = "DetectorDepInfo";
        public const string GateDelay = "GateDelay";
        public const string GateDelayDepInfo = "GateDelayDepInfo";
        public const string GateLength = "GateLength";
        public const string GateLengthDepInfo = "GateLengthDepInfo";
        public const string GateMethod = "GateMethod";
        public const string GateMethodDepInfo = "GateMethodDepInfo";
        public const string GateMinFast = "GateMinFast";
        public const string GateMinFastDepInfo = "GateMinFastDepInfo";
        public const string GateReference = "GateReference";
        public const string GateSource = "GateSource";
        public const string GateView = "GateView";
        public const string GateViewDepInfo = "GateViewDepInfo";
        public const string GateViewSweepTime = "GateViewSweepTime";
        public const string GateViewSweepTimeAutoAllowed = "GateViewSweepTimeAutoAllowed";
        public const string InternalSpan = "InternalSpan";
        public const string MeasConfig = "MeasConfig";
        public const string PhaseNoiseOptDepInfo = "PhaseNoiseOptDepInfo";
        public const string RbwDepInfo = "RbwDepInfo";
        public const string SweepPointsDepInfo = "SweepPointsDepInfo";
        public const string SweepTimeDepInfo = "SweepTimeDepInfo";
        public const string TraceUpdateDepInfo = "TraceUpdateDepInfo";
        public const string VbwDepInfo = "VbwDepInfo";
    }
}
