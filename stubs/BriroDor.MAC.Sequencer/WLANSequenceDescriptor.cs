// Stand-in for the host platform's measurement engines and signal processing: WLANSequenceDescriptor (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class WLANSequenceDescriptor : SequenceDescriptor
    {
        public WLANSequenceDescriptor(object arrayManagerObserver, BriroDor.MAC.IVariables variables) : base(arrayManagerObserver, variables) { }
        public WLANSequenceDescriptor() { }
        public WLANSequenceDescriptor(BriroDor.MAC.ArrayManagerObserver arrayManagerObserver, BriroDor.MAC.IVariables variables) : base(arrayManagerObserver, variables) { }
    }
}
