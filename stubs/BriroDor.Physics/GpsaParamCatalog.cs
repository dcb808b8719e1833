// Stand-in for the host platform's physics and hardware layer: GpsaParamCatalog (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class GpsaParamCatalog
    {
        public static string KeyMarkerZAnnot { get; set; }
        public static string keyGpsaDataInjector { get; set; }
        public static string keyImpedance { get; set; }
        public static string keyMarkerBWCCMode { get; set; }
        public static bool keyMarkerCountState { get; set; }
        public static bool keyMarkerCoupledState { get; set; }
        public static string keyMarkerDispY { get; set; }
        public static string keyMarkerFunction { get; set; }
        public static string keyMarkerLines { get; set; }
        public static string keyMarkerMode { get; set; }
        public static bool keyMarkerState { get; set; }
        public static bool keyMarkerTableState { get; set; }
        public static string keyMarkerTableY { get; set; }
        public static bool keyMarkerTraceAuto { get; set; }
        public static string keyMarkerX { get; set; }
        public static string keyMarkerXAnnot { get; set; }
        public static string keyMarkerXBase { get; set; }
        public static string keyMarkerXPoint { get; set; }
        public static string keyMarkerXPointBase { get; set; }
        public static string keyMarkerXReadOut { get; set; }
        public static string keyMarkerY { get; set; }
        public static string keyMarkerYBase { get; set; }
        public static string keyMarkerYContainer { get; set; }
        public static double keyMarkerYPercent { get; set; }
        public static string keyMarkerYRelative { get; set; }
        public static string keyMarkerYType { get; set; }
        public static string keyMarkerZ { get; set; }
        public static string keyMarkerZBase { get; set; }
        public static string keyMarkerZPos { get; set; }
        public static string keyMarkerZPosUI { get; set; }
        public static int keyMarkerZSlotNumber { get; set; }
        public static string keyNumMarkers { get; set; }
        public static bool keySelectMarkerEnableState { get; set; }
        public static string keySelectMarkerToNormal { get; set; }
        public static string keySelectedMarker { get; set; }
        public static double keySelectedMarkerIsTime { get; set; }
        public static double keyTraceSpan { get; set; }
        public static double keyTraceSweepTime { get; set; }
        public static string keyYScalePerDiv { get; set; }
    }
}
