// Stand-in for the host platform's command (SCPI) and UI layer: WLANAnalysisStepDescriptor (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class WLANAnalysisStepDescriptor
    {
        public WLANAnalysisStepDescriptor(global::BriroDor.MAC.Sequencer.WLANAcquisitionDescriptor a0, int a1, int a2, double a3, double a4, double a5) { }
    }
}
