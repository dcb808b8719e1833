// Stand-in for the host platform's measurement engines and signal processing: MeasurementInvalid (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MeasurementInvalid
    {
        public static bool Value { get; set; }
    }
}
