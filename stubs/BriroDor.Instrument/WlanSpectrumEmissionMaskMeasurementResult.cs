// Stand-in for the host platform's physics and hardware layer: WlanSpectrumEmissionMaskMeasurementResult (BriroDor.Instrument).
namespace BriroDor.Instrument
{
    public class WlanSpectrumEmissionMaskMeasurementResult
    {
    }
}
