// Stand-in for the host platform's command (SCPI) and UI layer: WLANAnalysisStepDescriptor (Keysight.Ccl.Api.UI.Scpi),
// one analysis step of a WLAN capture: its measurement bit map, number, offset and interval in the capture.
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class WLANAnalysisStepDescriptor : global::BriroDor.MAC.Sequencer.AnalysisStepDescriptor
    {
        public WLANAnalysisStepDescriptor(global::BriroDor.MAC.Sequencer.WLANAcquisitionDescriptor acquisition, int measurementBitmap, int analysisStepNumber, double measurementOffset, double measurementInterval, double expectedPower)
        {
            AcquisitionNumber = acquisition != null ? acquisition.AcquisitionNumber : 0;
            MeasurementBitmap = measurementBitmap; AnalysisStepNumber = analysisStepNumber; MeasurementOffset = measurementOffset; MeasurementInterval = measurementInterval;
        }
    }
}
