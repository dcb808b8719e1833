// Stand-in for the host platform's physics and hardware layer: GpsaParamCatalog (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class GpsaParamCatalog
    {
        public static object KeyMarkerZAnnot { get; set; }
        public static object keyGpsaDataInjector { get; set; }
        public static object keyImpedance { get; set; }
        public static object keyMarkerBWCCMode { get; set; }
        public static bool keyMarkerCountState { get; set; }
        public static bool keyMarkerCoupledState { get; set; }
        public static object keyMarkerDispY { get; set; }
        public static object keyMarkerFunction { get; set; }
        public static object keyMarkerLines { get; set; }
        public static object keyMarkerMode { get; set; }
        public static bool keyMarkerState { get; set; }
        public static bool keyMarkerTableState { get; set; }
        public static object keyMarkerTableY { get; set; }
        public static bool keyMarkerTraceAuto { get; set; }
        public static object keyMarkerX { get; set; }
        public static object keyMarkerXAnnot { get; set; }
        public static object keyMarkerXBase { get; set; }
        public static object keyMarkerXPoint { get; set; }
        public static object keyMarkerXPointBase { get; set; }
        public static object keyMarkerXReadOut { get; set; }
        public static object keyMarkerY { get; set; }
        public static object keyMarkerYBase { get; set; }
        public static object keyMarkerYContainer { get; set; }
        public static double keyMarkerYPercent { get; set; }
        public static object keyMarkerYRelative { get; set; }
        public static object keyMarkerYType { get; set; }
        public static object keyMarkerZ { get; set; }
        public static object keyMarkerZBase { get; set; }
        public static object keyMarkerZPos { get; set; }
        public static object keyMarkerZPosUI { get; set; }
        public static int keyMarkerZSlotNumber { get; set; }
        public static object keyNumMarkers { get; set; }
        public static bool keySelectMarkerEnableState { get; set; }
        public static object keySelectMarkerToNormal { get; set; }
        public static object keySelectedMarker { get; set; }
        public static double keySelectedMarkerIsTime { get; set; }
        public static double keyTraceSpan { get; set; }
        public static double keyTraceSweepTime { get; set; }
        public static object keyYScalePerDiv { get; set; }
    }
}
