/*
 * Holds an empty results manager whose only member is a parameterless constructor.
 */
namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement {

    internal class FlexCaptureResultsManager
    {
        public FlexCaptureResultsManager()
        {
        }
    }
}
