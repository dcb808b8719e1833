// Stand-in for the host platform's services: AmpCorrGroupAbortAndRestartDepInfo (Agilent.SAMeasurement.Interfaces).
namespace Agilent.SAMeasurement.Interfaces
{
    public class AmpCorrGroupAbortAndRestartDepInfo : global::Common.DR.GeneralAbortAndRestartDepInfo
    {
        public AmpCorrGroupAbortAndRestartDepInfo(global::BriroDor.Application.IMeasurement measurement) : base(measurement) { }
        public AmpCorrGroupAbortAndRestartDepInfo() : base(null) { }
    }
}
