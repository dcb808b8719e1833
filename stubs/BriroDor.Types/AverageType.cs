// Stand-in for the host platform's data model: AverageType (BriroDor.Types).
namespace BriroDor.Types
{
    public class AverageType
    {
    }
}
