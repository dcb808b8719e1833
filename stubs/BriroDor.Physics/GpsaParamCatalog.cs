// Stand-in for the host platform's physics and hardware layer: GpsaParamCatalog (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class GpsaParamCatalog
    {
        public const string KeyMarkerZAnnot = "MarkerZAnnot";
        public const string keyGpsaDataInjector = "GpsaDataInjector";
        public const string keyImpedance = "Impedance";
        public const string keyMarkerBWCCMode = "MarkerBWCCMode";
        public const string keyMarkerCountState = "MarkerCountState";
        public const string keyMarkerCoupledState = "MarkerCoupledState";
        public const string keyMarkerDispY = "MarkerDispY";
        public const string keyMarkerFunction = "MarkerFunction";
        public const string keyMarkerLines = "MarkerLines";
        public const string keyMarkerMode = "MarkerMode";
        public const string keyMarkerState = "MarkerState";
        public const string keyMarkerTableState = "MarkerTableState";
        public const string keyMarkerTableY = "MarkerTableY";
        public const string keyMarkerTraceAuto = "MarkerTraceAuto";
        public const string keyMarkerX = "MarkerX";
        public const string keyMarkerXAnnot = "MarkerXAnnot";
        public const string keyMarkerXBase = "MarkerXBase";
        public const string keyMarkerXPoint = "MarkerXPoint";
        public const string keyMarkerXPointBase = "MarkerXPointBase";
        public const string keyMarkerXReadOut = "MarkerXReadOut";
        public const string keyMarkerY = "MarkerY";
        public const string keyMarkerYBase = "MarkerYBase";
        public const string keyMarkerYContainer = "MarkerYContainer";
        public const string keyMarkerYPercent = "MarkerYPercent";
        public const string keyMarkerYRelative = "MarkerYRelative";
        public const string keyMarkerYType = "MarkerYType";
        public const string keyMarkerZ = "MarkerZ";
        public const string keyMarkerZBase = "MarkerZBase";
        public const string keyMarkerZPos = "MarkerZPos";
        public const string keyMarkerZPosUI = "MarkerZPosUI";
        public const string keyMarkerZSlotNumber = "MarkerZSlotNumber";
        public const string keyNumMarkers = "NumMarkers";
        public const string keySelectMarkerEnableState = "SelectMarkerEnableState";
        public const string keySelectMarkerToNormal = "SelectMarkerToNormal";
        public const string keySelectedMarker = "SelectedMarker";
        public const string keySelectedMarkerIsTime = "SelectedMarkerIsTime";
        public const string keyTraceSpan = "TraceSpan";
        public const string keyTraceSweepTime = "TraceSweepTime";
        public const string keyYScalePerDiv = "YScalePerDiv";
    }
}
