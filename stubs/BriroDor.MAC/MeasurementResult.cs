// Stand-in for the host platform's measurement engines and signal processing: MeasurementResult (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MeasurementResult
    {
        // A pass/fail result: 0 passed, Fail failed.
        public static double Fail { get; set; } = 1;
    }
}
