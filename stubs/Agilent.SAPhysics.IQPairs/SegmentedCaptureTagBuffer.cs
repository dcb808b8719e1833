// Stand-in for the host platform's physics and hardware layer: SegmentedCaptureTagBuffer (Agilent.SAPhysics.IQPairs).
namespace Agilent.SAPhysics.IQPairs
{
    public class SegmentedCaptureTagBuffer
    {
        public int EndSample { get; set; }
        public int StartSample { get; set; }
        public long TriggerTime { get; set; }
        public SegmentedCaptureTagBuffer() { }
    }
}
