// Stand-in for the host platform's services: AnalysisSteps (Keysight.SA.Physics30.Measurement).
namespace Keysight.SA.Physics30.Measurement
{
    public class AnalysisSteps
    {
    }
}
