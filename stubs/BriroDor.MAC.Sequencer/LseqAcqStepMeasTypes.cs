// Stand-in for the host platform's measurement engines and signal processing: LseqAcqStepMeasTypes (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public enum LseqAcqStepMeasTypes
    {
    }
}
