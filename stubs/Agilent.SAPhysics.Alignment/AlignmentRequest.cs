// Stand-in for the host platform's physics and hardware layer: AlignmentRequest (Agilent.SAPhysics.Alignment).
namespace Agilent.SAPhysics.Alignment
{
    public class AlignmentRequest
    {
        public event Agilent.SAPhysics.CompatibleSources.CompleteEventHandler Complete;
        public void Process(bool p0) { }
        public double[] Data { get; set; }
    }
}
