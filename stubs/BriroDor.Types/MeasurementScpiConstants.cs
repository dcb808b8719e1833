// Stand-in for the host platform's data model: MeasurementScpiConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasurementScpiConstants
    {
    }
}
