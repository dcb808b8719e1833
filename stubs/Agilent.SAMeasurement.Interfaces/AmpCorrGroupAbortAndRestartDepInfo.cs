// Stand-in for the host platform's services: AmpCorrGroupAbortAndRestartDepInfo (Agilent.SAMeasurement.Interfaces).
namespace Agilent.SAMeasurement.Interfaces
{
    public class AmpCorrGroupAbortAndRestartDepInfo
    {
        public AmpCorrGroupAbortAndRestartDepInfo(global::BriroDor.Application.IMeasurement a0) { }
        public AmpCorrGroupAbortAndRestartDepInfo() { }
    }
}
