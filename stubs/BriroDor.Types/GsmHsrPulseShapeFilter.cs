// Stand-in for the host platform's data model: GsmHsrPulseShapeFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public class GsmHsrPulseShapeFilter
    {
    }
}
