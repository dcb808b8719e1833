// Stand-in for the host platform's physics and hardware layer: DataTrace (BriroDor.Instrument.Shared), the
// engine's result traces by index: the spectrum trace, then the vector of detector values.
namespace BriroDor.Instrument.Shared
{
    public enum DataTrace
    {
        Trace,
        Tvector,
    }
}
