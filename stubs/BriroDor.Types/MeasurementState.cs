// Stand-in for the host platform's data model: MeasurementState (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasurementState
    {
    }
}
