// Stand-in for the host platform's services: NSCoreNames (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class NSCoreNames
    {
    }
}
