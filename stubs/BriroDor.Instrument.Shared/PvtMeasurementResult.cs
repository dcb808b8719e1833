// Stand-in for the host platform's physics and hardware layer: PvtMeasurementResult (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class PvtMeasurementResult
    {
    }
}
