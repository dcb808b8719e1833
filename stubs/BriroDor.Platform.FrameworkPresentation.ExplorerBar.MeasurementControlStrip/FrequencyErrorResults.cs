// Stand-in for the host platform's services: FrequencyErrorResults (BriroDor.Platform.FrameworkPresentation.ExplorerBar.MeasurementControlStrip).
namespace BriroDor.Platform.FrameworkPresentation.ExplorerBar.MeasurementControlStrip
{
    public class FrequencyErrorResults
    {
        public double EstFreqOffset { get; set; }
        public bool Success { get; set; }
    }
}
