// Stand-in for the host platform's physics and hardware layer: LteTddPvtMeasurementResult (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class LteTddPvtMeasurementResult
    {
        public static int SignalArray { get; set; }
    }
}
