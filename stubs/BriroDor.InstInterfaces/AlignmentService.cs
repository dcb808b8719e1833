// Stand-in for the host platform's services: the alignment service of the simulated instrument, which needs
// no alignments: none is ever pending or expired.
namespace BriroDor.InstInterfaces
{
    public class AlignmentService : IAlignmentService
    {
        public event global::System.EventHandler AlignmentRequestEnqueued { add { } remove { } }
        public bool CheckNoiseFloorAlignExpired() => false;
        public void SetAlignNoiseFloorNeededStatusBit(bool needed) { }
        public void WaitForAutoAlignments() { }
        public void WaitForAutoAlignments(bool p0) { }
    }
}
