// Stand-in for the host platform's services: WlanSpectrumEmissionMaskMeasurementResult (BriroDor.Licensing).
namespace BriroDor.Licensing
{
    public class WlanSpectrumEmissionMaskMeasurementResult
    {
        public static int MaskArray { get; set; }
    }
}
