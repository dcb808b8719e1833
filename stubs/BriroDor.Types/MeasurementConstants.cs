// Stand-in for the host platform's data model: MeasurementConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasurementConstants
    {
    }
}
