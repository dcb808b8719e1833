// Stand-in for the host platform's physics and hardware layer: GpsaParamCatalog (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class GpsaParamCatalog
    {
        public static object KeyMarkerZAnnot { get; set; }
        public static object keyGpsaDataInjector { get; set; }
        public static object keyImpedance { get; set; }
        public static object keyMarkerBWCCMode { get; set; }
        public static object keyMarkerCountState { get; set; }
        public static object keyMarkerCoupledState { get; set; }
        public static object keyMarkerDispY { get; set; }
        public static object keyMarkerFunction { get; set; }
        public static object keyMarkerLines { get; set; }
        public static object keyMarkerMode { get; set; }
        public static object keyMarkerState { get; set; }
        public static object keyMarkerTableState { get; set; }
        public static object keyMarkerTableY { get; set; }
        public static object keyMarkerTraceAuto { get; set; }
        public static object keyMarkerX { get; set; }
        public static object keyMarkerXAnnot { get; set; }
        public static object keyMarkerXBase { get; set; }
        public static object keyMarkerXPoint { get; set; }
        public static object keyMarkerXPointBase { get; set; }
        public static object keyMarkerXReadOut { get; set; }
        public static object keyMarkerY { get; set; }
        public static object keyMarkerYBase { get; set; }
        public static object keyMarkerYContainer { get; set; }
        public static object keyMarkerYPercent { get; set; }
        public static object keyMarkerYRelative { get; set; }
        public static object keyMarkerYType { get; set; }
        public static object keyMarkerZ { get; set; }
        public static object keyMarkerZBase { get; set; }
        public static object keyMarkerZPos { get; set; }
        public static object keyMarkerZPosUI { get; set; }
        public static object keyMarkerZSlotNumber { get; set; }
        public static object keyNumMarkers { get; set; }
        public static object keySelectMarkerEnableState { get; set; }
        public static object keySelectMarkerToNormal { get; set; }
        public static object keySelectedMarker { get; set; }
        public static object keySelectedMarkerIsTime { get; set; }
        public static object keyTraceSpan { get; set; }
        public static object keyTraceSweepTime { get; set; }
        public static object keyYScalePerDiv { get; set; }
    }
}
