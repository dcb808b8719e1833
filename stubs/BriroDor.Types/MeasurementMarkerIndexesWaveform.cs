// Stand-in for the host platform's data model: MeasurementMarkerIndexesWaveform (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasurementMarkerIndexesWaveform
    {
    }
}
