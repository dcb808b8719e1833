// Stand-in for the host platform's physics and hardware layer: TrackingResultsSerializer (BriroDor.Instrument).
namespace BriroDor.Instrument
{
    public class TrackingResultsSerializer
    {
    }
}
