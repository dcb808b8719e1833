// Stand-in for the host platform's measurement engines and signal processing: CarrierTrackingEngine (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CarrierTrackingEngine
    {
        public enum Accuracy
        {
            Low,
            Medium,
            High,
        }
        public enum AdjustMethod
        {
            OnlyOptimize,
            AutoOptimize,
            OptimizeMech,
            Manual,
            PreAdjust,
            Gradient,
        }
    }
}
