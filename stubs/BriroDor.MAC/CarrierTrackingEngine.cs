// Stand-in for the host platform's measurement engines and signal processing: CarrierTrackingEngine (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CarrierTrackingEngine
    {
        public static object Accuracy { get; set; }
        public static object AdjustMethod { get; set; }
    }
}
