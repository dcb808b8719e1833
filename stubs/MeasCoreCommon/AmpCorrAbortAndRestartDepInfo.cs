// Stand-in for the host platform's services: AmpCorrAbortAndRestartDepInfo (MeasCoreCommon).
namespace MeasCoreCommon
{
    public class AmpCorrAbortAndRestartDepInfo : global::Common.DR.GeneralAbortAndRestartDepInfo
    {
        public AmpCorrAbortAndRestartDepInfo(global::BriroDor.Application.IMeasurement measurement) : base(measurement) { }
        public AmpCorrAbortAndRestartDepInfo() : base(null) { }
    }
}
