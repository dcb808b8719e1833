// Stand-in for the host platform's physics and hardware layer: SegmentedCaptureTagBuffer (Agilent.SAPhysics.IQPairs).
namespace Agilent.SAPhysics.IQPairs
{
    public class SegmentedCaptureTagBuffer
    {
        public long EndSample { get; set; }
        public long StartSample { get; set; }
        public long TriggerTime { get; set; }
        public SegmentedCaptureTagBuffer() { }
    }
}
