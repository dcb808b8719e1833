// Stand-in for the host platform's services: Lte2DMeasStrings (BriroDor.InstConfiguration).
namespace BriroDor.InstConfiguration
{
    public class Lte2DMeasStrings
    {
    }
}
