// Stand-in for the host platform's services: AmpCorrAbortAndRestartDepInfo (MeasCoreCommon).
namespace MeasCoreCommon
{
    public class AmpCorrAbortAndRestartDepInfo
    {
    }
}
