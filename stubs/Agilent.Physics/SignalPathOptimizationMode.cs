// Stand-in for the host platform's physics and hardware layer: SignalPathOptimizationMode (Agilent.Physics).
namespace Agilent.Physics
{
    public enum SignalPathOptimizationMode
    {
        Vector_Modulation_Analysis_Extraction,
        LowNoise,
        LowDistortion,
        LowSpur,
        Auto,
    }
}
