// Stand-in for the host platform's physics and hardware layer: SegmentedCaptureTagBuffer (Agilent.SAPhysics.IQPairs).
namespace Agilent.SAPhysics.IQPairs
{
    public class SegmentedCaptureTagBuffer
    {
        public float EndSample { get; set; }
        public float StartSample { get; set; }
        public double TriggerTime { get; set; }
        public SegmentedCaptureTagBuffer() { }
    }
}
