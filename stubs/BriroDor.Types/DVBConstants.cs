// Stand-in for the host platform's data model: DVBConstants (BriroDor.Types), the keys of the digital video
// channel power views' settings (as DVBChpCommonStateFactory makes them).
namespace BriroDor.Types
{
    public class DVBConstants
    {
        public const string SPANFORSPECVIEW = "SpanForSpecView";
        public const string DETECTORFORSPECVIEW = "DetectorForSpecView";
        public const string DETECTORSTATEFORSPECVIEW = "DetectorStateForSpecView";
        public const string TRACETYPEFORSPECVIEW = "TraceTypeForSpecView";
        public const string SWEEPPOINTSFORSPECVIEW = "SweepPointsForSpecView";
        public const string RESBWFORSPECVIEW = "ResBWForSpecView";
        public const string RESBWSTATEFORSPECVIEW = "ResBWStateForSpecView";
        public const string VIDEOBWFORSPECVIEW = "VideoBWForSpecView";
        public const string VIDEOBWSTATEFORSPECVIEW = "VideoBWStateForSpecView";
        public const string INTEGBWFORSPECVIEW = "IntegBWForSpecView";
        public const string RRCFILTERONOFFFORSPECVIEW = "RRCFilterOnOffForSpecView";
        public const string RRCFILTERBWFORSPECVIEW = "RRCFilterBWForSpecView";
        public const string RRCFILTERALPHAFORSPECVIEW = "RRCFilterAlphaForSpecView";
        public const string SPANFORSHOUVIEW = "SpanForShouView";
        public const string DETECTORFORSHOUVIEW = "DetectorForShouView";
        public const string DETECTORSTATEFORSHOUVIEW = "DetectorStateForShouView";
        public const string TRACETYPEFORSHOUVIEW = "TraceTypeForShouView";
        public const string SWEEPPOINTSFORSHOUVIEW = "SweepPointsForShouView";
        public const string RESBWFORSHOUVIEW = "ResBWForShouView";
        public const string RESBWSTATEFORSHOUVIEW = "ResBWStateForShouView";
        public const string VIDEOBWFORSHOUVIEW = "VideoBWForShouView";
        public const string VIDEOBWSTATEFORSHOUVIEW = "VideoBWStateForShouView";
        public const string INTEGBWFORSHOUVIEW = "IntegBWForShouView";
        public const string RRCFILTERONOFFFORSHOUVIEW = "RRCFilterOnOffForShouView";
        public const string RRCFILTERBWFORSHOUVIEW = "RRCFilterBWForShouView";
        public const string RRCFILTERALPHAFORSHOUVIEW = "RRCFilterAlphaForShouView";
        public const string SPANFORMASKVIEW = "SpanForMaskView";
        public const string DETECTORSTATEFORMASKVIEW = "DetectorStateForMaskView";
        public const string DETECTORFORMASKVIEW = "DetectorForMaskView";
        public const string TRACETYPEFORMASKVIEW = "TraceTypeForMaskView";
        public const string SWEEPPOINTSFORMASKVIEW = "SweepPointsForMaskView";
        public const string RESBWFORMASKVIEW = "ResBWForMaskView";
        public const string RESBWSTATEFORMASKVIEW = "ResBWStateForMaskView";
        public const string VIDEOBWFORMASKVIEW = "VideoBWForMaskView";
        public const string VIDEOBWSTATEFORMASKVIEW = "VideoBWStateForMaskView";
        public const string INTEGBWFORMASKVIEW = "IntegBWForMaskView";
        public const string RRCFILTERONOFFFORMASKVIEW = "RRCFilterOnOffForMaskView";
        public const string RRCFILTERBWFORMASKVIEW = "RRCFilterBWForMaskView";
        public const string RRCFILTERALPHAFORMASKVIEW = "RRCFilterAlphaForMaskView";
    }
}
