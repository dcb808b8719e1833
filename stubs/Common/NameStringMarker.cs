// Stand-in for the host platform's services: NameStringMarker (Common).
namespace Common
{
    public class NameStringMarker
    {
        public const string NumMarkers = "NumMarkers";
        public const string MarkerMode = "MarkerMode";
        public const string MarkerTraceNum = "MarkerTraceNum";
        public const string MarkerRef = "MarkerRef";
        public const string MarkerCount = "MarkerCount";
        public const string MarkerState = "MarkerState";
        public const string MarkerX = "MarkerX";
        public const string MarkerBandSpan = "MarkerBandSpan";
        public const string MarkerBandLeft = "MarkerBandLeft";
        public const string MarkerBandRight = "MarkerBandRight";
        public const string MarkerXScpi = "MarkerXScpi";
        public const string MarkerY = "MarkerY";
        public const string MarkerYImag = "MarkerYImag";
        public const string MarkerZ = "MarkerZ";
        public const string MarkerZScpi = "MarkerZScpi";
    }
}
