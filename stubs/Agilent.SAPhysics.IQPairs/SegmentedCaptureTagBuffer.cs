// Stand-in for the host platform's physics and hardware layer: SegmentedCaptureTagBuffer (Agilent.SAPhysics.IQPairs).
namespace Agilent.SAPhysics.IQPairs
{
    public class SegmentedCaptureTagBuffer
    {
        public double EndSample { get; set; }
        public double StartSample { get; set; }
        public double TriggerTime { get; set; }
        public SegmentedCaptureTagBuffer() { }
    }
}
