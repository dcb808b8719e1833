// Stand-in for the host platform's services: AmpCorrAbortAndRestartDepInfo (MeasCoreCommon).
namespace MeasCoreCommon
{
    public class AmpCorrAbortAndRestartDepInfo
    {
        public AmpCorrAbortAndRestartDepInfo(global::BriroDor.Application.IMeasurement a0) { }
        public AmpCorrAbortAndRestartDepInfo() { }
    }
}
