// Stand-in for the host platform's measurement engines and signal processing: MeasurementResult (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MeasurementResult
    {
        public static double Fail { get; set; }
    }
}
