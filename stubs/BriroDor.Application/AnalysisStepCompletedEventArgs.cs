// Stand-in for the host platform's services: AnalysisStepCompletedEventArgs (BriroDor.Application).
namespace BriroDor.Application
{
    public class AnalysisStepCompletedEventArgs : System.EventArgs
    {
        public int AcquisitionNumber { get; set; }
        public int AnalysisStepNumber { get; set; }
    }
}
