// Stand-in for the host platform's physics and hardware layer: WcdmaTraceType (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum WcdmaTraceType
    {
        DemodBits,
        IqTrace,
        MeasIqData,
    }
}
