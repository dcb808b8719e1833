// Stand-in for the host platform's command (SCPI) and UI layer: WLANAnalysisStepDescriptor (Keysight.Ccl.Api.UI.Scpi),
// one analysis step of a WLAN capture: its measurement bit map, number, offset and interval in the capture.
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class WLANAnalysisStepDescriptor : global::BriroDor.MAC.Sequencer.AnalysisStepDescriptor
    {
        public WLANAnalysisStepDescriptor(global::BriroDor.MAC.Sequencer.WLANAcquisitionDescriptor a0, int a1, int a2, double a3, double a4, double a5)
        {
            AcquisitionNumber = a0 != null ? a0.AcquisitionNumber : 0;
            MeasurementBitmap = a1; AnalysisStepNumber = a2; MeasurementOffset = a3; MeasurementInterval = a4;
        }
    }
}
