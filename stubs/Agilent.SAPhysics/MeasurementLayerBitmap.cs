// Stand-in for the host platform's physics and hardware layer: MeasurementLayerBitmap (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class MeasurementLayerBitmap
    {
    }
}
