// Stand-in for the host platform's services: AnalysisStepCompletedEventArgs (BriroDor.Application).
namespace BriroDor.Application
{
    public class AnalysisStepCompletedEventArgs : System.EventArgs
    {
        public object AcquisitionNumber { get; set; }
        public object AnalysisStepNumber { get; set; }
    }
}
