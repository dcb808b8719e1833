// Stand-in for the host platform's measurement engines and signal processing: LteEvmMeasurementResult (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class LteEvmMeasurementResult
    {
    }
}
