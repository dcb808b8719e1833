// Stand-in for the host platform's physics and hardware layer: LteTddPvtMeasurementResult (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class LteTddPvtMeasurementResult
    {
    }
}
