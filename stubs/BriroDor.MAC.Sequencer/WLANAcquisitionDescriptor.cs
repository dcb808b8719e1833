// Stand-in for the host platform's measurement engines and signal processing: WLANAcquisitionDescriptor (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class WLANAcquisitionDescriptor
    {
        public void AddAnalysisStep(Keysight.Ccl.Api.UI.Scpi.WLANAnalysisStepDescriptor p0) { }
    }
}
