// Stand-in for the host platform's measurement engines and signal processing: WLANAcquisitionDescriptor (BriroDor.MAC.Sequencer),
// one capture of the WLAN list sequence: its tuning and expected power, and its analysis steps.
namespace BriroDor.MAC.Sequencer
{
    public class WLANAcquisitionDescriptor : AcquisitionDescriptor
    {
        public void AddAnalysisStep(Keysight.Ccl.Api.UI.Scpi.WLANAnalysisStepDescriptor step) { base.AddAnalysisStep(step); }
        public double ExpectedPower { get; set; }
    }
}
