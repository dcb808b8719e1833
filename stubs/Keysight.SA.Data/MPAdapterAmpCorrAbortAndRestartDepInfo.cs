// Stand-in for the host platform's data model: MPAdapterAmpCorrAbortAndRestartDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MPAdapterAmpCorrAbortAndRestartDepInfo : global::Common.DR.DependencyInfo
    {
        public MPAdapterAmpCorrAbortAndRestartDepInfo(global::BriroDor.Application.IMeasurement measurement) { }
    }
}
