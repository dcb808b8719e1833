// Stand-in for the host platform's services: Utilities (BriroDor.Utility).
namespace BriroDor.Utility
{
    public class Utilities
    {
    }
}
