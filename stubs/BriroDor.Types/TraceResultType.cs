// Stand-in for the host platform's data model: TraceResultType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TraceResultType
    {
        TransformBasedTrace,
        Result,
        Storage,
        PowerVsTime,
        Pvt,
        Spectrum,
        IQ,
        NORMAL,
    }
}
