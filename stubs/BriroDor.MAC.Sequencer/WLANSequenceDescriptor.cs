// Stand-in for the host platform's measurement engines and signal processing: WLANSequenceDescriptor (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class WLANSequenceDescriptor : SequenceDescriptor
    {
        public WLANSequenceDescriptor(object p0, BriroDor.MAC.IVariables p1) : base(p0, p1) { }
        public WLANSequenceDescriptor() { }
        public WLANSequenceDescriptor(BriroDor.MAC.ArrayManagerObserver p0, BriroDor.MAC.IVariables p1) : base(p0, p1) { }
    }
}
