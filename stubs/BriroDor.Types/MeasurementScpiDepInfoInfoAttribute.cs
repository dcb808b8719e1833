// Stand-in for the host platform's data model: MeasurementScpiDepInfoInfoAttribute (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasurementScpiDepInfoInfoAttribute : System.Attribute
    {
    }
}
