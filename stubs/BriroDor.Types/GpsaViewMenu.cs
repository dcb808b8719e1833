// Stand-in for the host platform's data model: GpsaViewMenu (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GpsaViewMenu
    {
        Advanced,
        AnalogModulation,
        ZoneSpan,
        MeasSetup,
        NORMAL,
        TRACE_ZOOM,
        PMB_ZONE_SPAN,
        ZONE_SPAN,
        AMPLITUDE_PROB_DISTR,
        Normal,
        Rtsa,
    }
}
