// Stand-in for the host platform's services: UtilityFunctions (BriroDor.Utilities).
namespace BriroDor.Utilities
{
    public class UtilityFunctions
    {
    }
}
